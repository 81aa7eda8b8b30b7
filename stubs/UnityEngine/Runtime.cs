// Stand-in for Unity's runtime services (Time, Input, Debug, PlayerPrefs, Screen, Application,
// coroutines) and its asset and audio types: only the members that the game's scripts and its host
// call. Nothing is played or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's length times timeScale; time adds it up.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        B = 98,
        Escape = 27
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// True in the frame after the host pressed the key.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>
    /// Writes to a log file, as a built player does, not to standard output.
    /// </summary>
    public static class Debug
    {
        static readonly Lazy<StreamWriter> log = new Lazy<StreamWriter>(() => new StreamWriter(new FileStream(
            Path.Combine(Path.GetTempPath(), "Player.log"), FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true });

        public static void Log(object message) => log.Value.WriteLine(message);

        public static void LogError(object message) => log.Value.WriteLine("Error: " + message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    /// <summary>
    /// Kept in memory; a missing key reads as 0.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            quitting = null;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running routine: it goes on once scaled time reaches until, and ends with its owner.
    /// </summary>
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal float until;
        readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Next()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            until = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing; Play is seen through isPlaying.
    /// </summary>
    public class AudioSource : Component
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
