// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform): only
// the members that the game's scripts and its host call. Not Unity: nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the object with its children and components. A script's field that points inside
        /// the original's hierarchy points inside the clone's; other fields keep their value.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, copies);
            foreach (var script in copies.Values.OfType<MonoBehaviour>())
            {
                for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(script) is Object value && copies.TryGetValue(value, out Object copy))
                        {
                            field.SetValue(script, copy);
                        }
                    }
                }
            }
            clone.SetActive(true);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
            {
                var clone = component.CopyTo(copy);
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.Attach(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame, with the children.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Host.destroyed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.Live<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool gone;
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
            {
                script.awoken = script.started = false;
            }
            return copy;
        }
    }

    /// <summary>
    /// The host calls Awake, Start, Update, OnCollisionEnter and OnTriggerEnter by name, private
    /// ones too.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine up to its first yield at once; the host runs the rest.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Next())
            {
                Host.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    /// <summary>
    /// Only rotation about z is used: a child's position is its local position turned by the
    /// parent's rotation.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>
        /// Setting the parent keeps the world position and rotation, as Unity's does.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 at = position;
                Quaternion turn = rotation;
                Attach(value);
                position = at;
                rotation = turn;
            }
        }

        internal void Attach(Transform to)
        {
            parent?.children.Remove(this);
            to?.children.Add(this);
            parentTransform = to;
        }

        internal Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
