// Stand-in for Unity's physics (Rigidbody, Collider, Collision, Ray, RaycastHit, Physics): colliders
// are axis-aligned boxes around the object's position, rigidbodies move by their velocity with no
// gravity, and touching boxes get OnTriggerEnter or OnCollisionEnter once when they first overlap.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        /// <summary>
        /// An impulse adds force / mass to the velocity at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored, which matches Unity only for Impulse, the one mode this stub
            // defines; Unity also has Force, Acceleration and VelocityChange.
            velocity += force / mass;
        }
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min => transform.position - size / 2;

        internal Vector3 max => transform.position + size / 2;

        internal bool Overlaps(Collider other)
        {
            Vector3 low = min, high = max, otherLow = other.min, otherHigh = other.max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (low[axis] >= otherHigh[axis] || otherLow[axis] >= high[axis])
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Collision
    {
        internal Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The nearest box that is no trigger and that the ray enters within maxDistance; a box
        /// that holds the ray's start is skipped.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (var box in Host.Live<Collider>())
            {
                // Here triggers are always skipped, while Unity's raycasts hit triggers by default
                // (Physics.queriesHitTriggers).
                if (box.isTrigger)
                {
                    continue;
                }
                float enter = 0, exit = nearest;
                bool inside = true;
                Vector3 boxLow = box.min, boxHigh = box.max;
                for (int axis = 0; axis < 3; axis++)
                {
                    float from = ray.origin[axis], way = ray.direction[axis], low = boxLow[axis], high = boxHigh[axis];
                    inside &= from > low && from < high;
                    if (Math.Abs(way) < 1e-5f)
                    {
                        exit = from <= low || from >= high ? -1 : exit;
                        continue;
                    }
                    float t1 = (low - from) / way, t2 = (high - from) / way;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit)
                {
                    nearest = enter;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        internal static void Step()
        {
            foreach (var body in Host.Live<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var boxes = Host.Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    // Unity sends contact messages only when one of the pair has a Rigidbody. Here
                    // any two overlapping boxes under different roots touch, bodies or not.
                    if (a.transform.root == b.transform.root || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Touch(a, b);
                        Touch(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Touch(Collider box, Collider other)
        {
            bool trigger = box.isTrigger || other.isTrigger;
            foreach (var script in box.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Host.Send(script, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision(other.gameObject));
            }
        }
    }
}
