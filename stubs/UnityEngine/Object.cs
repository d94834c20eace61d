// Stand-in for the Unity engine (UnityEngine), not the engine: objects, components, transforms and
// the frame loop, with the members the game's scripts and the example call, doing what the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also compares equal to
        /// null and reads false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Clones the original's whole GameObject tree: new components, with only public and
        /// [SerializeField] fields copied and references inside the tree pointed at the clones.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree((original as GameObject) ?? ((Component)(object)original).gameObject, map);
            foreach (var pair in map)
                if (pair.Key is Component source)
                    CopyFields(source, (Component)pair.Value, map);
            copy.transform.SetParent(parent);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The clone keeps the source's name; Unity adds "(Clone)" to the name of the copied
            // root.
            var copy = new GameObject(source.name, source.transform.GetType()) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => c != source.transform))
                map[c] = copy.Add(c.GetType());
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                    {
                        var value = f.GetValue(source);
                        // A list or array value is shared with the source, and readonly or
                        // non-serializable public fields are copied too; Unity gives the clone its
                        // own copy of serialized lists and arrays and skips such fields.
                        f.SetValue(copy, value is Object o && map.TryGetValue(o, out var inner) ? inner : value);
                    }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var transformType = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Add(transformType);
            foreach (var t in components.Where(t => t != transformType))
                Add(t);
            all.Add(this);
            Wake();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Add(typeof(T));
            Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Awake, once, for each script that is now active in the hierarchy.</summary>
        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                // Only Awake is sent; Unity also calls OnEnable right after it, and OnDisable when
                // the object is deactivated.
                b.Send("Awake");
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.Wake();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        /// <summary>Calls the script's own Awake, Start or Update, if it has one, as the engine does.</summary>
        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>The engine's own part, for the host only: a new scene, one frame.</summary>
    public static class Engine
    {
        public static void Reset() => GameObject.all.Clear();

        /// <summary>Start for each active script not started yet, then Update for each active script.</summary>
        public static void Frame()
        {
            var scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in scripts.Where(b => b.gameObject.activeInHierarchy))
                b.Send("Update");
        }
    }

    public enum Space { World }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 position => parent == null ? localPosition : parent.TransformPoint(localPosition);
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches direct children by name only, with no "/" paths, which Unity's Find accepts.
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.gameObject.name == childName);

        public void SetParent(Transform newParent)
        {
            // Local position, rotation and scale are kept, so the world pose changes; Unity's
            // SetParent(parent) keeps the world pose and adjusts the local values instead.
            Attach(newParent);
            gameObject.Wake();
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Turns about the world's axes (the only space the game uses).</summary>
        public void Rotate(Vector3 eulers, Space relativeTo) =>
            localRotation = Quaternion.Inverse(parent == null ? Quaternion.identity : parent.rotation) * Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation;

        internal Vector3 TransformPoint(Vector3 point)
        {
            var p = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
            return parent == null ? p : parent.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
