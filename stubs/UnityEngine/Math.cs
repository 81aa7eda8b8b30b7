// Stand-in for Unity's maths types (Vector3, Quaternion, Mathf, Random, Color): only the members
// that the game's scripts and its host call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any axis but 0 or 1 gives z here, where Unity's indexer throws for an index outside 0 to
        /// 2.
        /// </summary>
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }

    /// <summary>
    /// A turn about z only, in degrees: the only rotation the game uses.
    /// </summary>
    public struct Quaternion
    {
        readonly float degrees;

        Quaternion(float degrees)
        {
            this.degrees = degrees;
        }

        public static Quaternion identity => default;

        /// <summary>
        /// Keeps only z and drops x and y, unlike Unity's Euler, which turns about all three axes.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(z);

        internal static Quaternion Inverse(Quaternion rotation) => new Quaternion(-rotation.degrees);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.degrees + b.degrees);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double angle = rotation.degrees * Math.PI / 180;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public static Color green => new Color(0, 1, 0);

        public static Color blue => new Color(0, 0, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max) => source.Next(min, max);

        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }
    }
}
