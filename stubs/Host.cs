// The host's side of the engine stand-in, a class of its own and no Unity name: the example and the
// tests give the build's scene list, press keys and run frames through it, as Unity's player loop
// would.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string[] scenes = new string[0];
        internal static int scene = -1, pending = -1;
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>
        /// Clears every object, setting and clock, and gives the build's scene list; no scene is
        /// active until one is loaded.
        /// </summary>
        public static void Reset(params string[] buildScenes)
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            scenes = buildScenes;
            scene = pending = -1;
            pressed.Clear();
            Input.down.Clear();
            PlayerPrefs.values.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Screen.sleepTimeout = 0;
            Application.Reset();
            Physics.Reset();
        }

        /// <summary>
        /// Input.GetKeyDown sees the key in the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        /// <summary>
        /// One frame: a pending scene load, then Awake of every active object that has not had it,
        /// Start, Update, the coroutines, physics, and last the objects destroyed in it.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = pressed;
            pressed = new HashSet<KeyCode>();
            if (pending >= 0)
            {
                destroyed.UnionWith(objects);
                RemoveDestroyed();
                scene = pending;
                pending = -1;
            }
            var scripts = Live<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.awoken && s.gameObject.activeInHierarchy))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (var script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                Send(script, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner.gameObject.gone || (Time.time >= coroutine.until && !coroutine.Next()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            Physics.Step();
            RemoveDestroyed();
        }

        internal static List<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Calls the script's method of that name, if it has one, private ones too.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var key = (script.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void RemoveDestroyed()
        {
            foreach (var gameObject in destroyed)
            {
                Gone(gameObject);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
            }
            destroyed.Clear();
            objects.RemoveAll(o => o.gone);
        }

        static void Gone(GameObject gameObject)
        {
            gameObject.gone = true;
            foreach (var child in gameObject.transform.children)
            {
                Gone(child.gameObject);
            }
        }
    }
}
