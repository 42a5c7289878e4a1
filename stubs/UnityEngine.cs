// Stand-in for the Unity engine, which cannot run here: only what the game's scripts call, behaving as
// Unity does for those calls. Positions follow the parent by translation only; there is no physics or
// rendering. Engine, at the bottom, is the host's side: the scene's objects and the clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Dead => destroyed;

        public static implicit operator bool(Object o) => o != null && !o.Dead;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = (original as GameObject).Clone(null);
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone as T;
        }

        /// <summary>
        /// Removes the object and its children from the scene at once; Unity's Destroy waits until
        /// the end of the current frame and also accepts a component, which this cast rejects.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj; // the scripts destroy only GameObjects
            go.transform.parent?.children.Remove(go.transform);
            go.Forget();
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
            foreach (Type type in types)
                AddComponent(type);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            // Only the script's constructor runs here; Unity also calls Awake, and OnEnable on an
            // active object, when a script is added.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeSelf)
                return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// Matches the name alone; Unity's GameObject.Find also reads a name containing '/' as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        /// <summary>Calls the method on every script of this object, public or not; a value, if given, is its argument.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            int received = 0;
            foreach (Component c in components.ToList())
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(mi => mi.Name == methodName && mi.GetParameters().Length == (value == null ? 0 : 1));
                if (m == null)
                    continue;
                received++;
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
            }
            // Throws where Unity's SendMessage, with its default options, logs this error instead.
            if (received == 0)
                throw new MissingMethodException($"SendMessage {methodName} has no receiver!");
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { activeSelf = activeSelf, tag = tag };
            clone.transform.rotation = transform.rotation;
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
                clone.components.Add(c.CopyTo(clone));
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }

        internal void Forget()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Forget();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Console.WriteLine("  log: " + message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public float drag;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    // Unity's Collider and Renderer are not Behaviours, but like them they carry enabled.
    public class BoxCollider : Behaviour { }
    public class Renderer : Behaviour { }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for as long as the process runs, while Unity's PlayerPrefs
        /// keep them on disk between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class SpaceAttribute : Attribute { }
    public class HideInInspectorAttribute : Attribute { }

    /// <summary>The host's side of the stand-in: the scene's live objects, the clock and the coroutines waiting on it.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static float time;
        static readonly List<(float at, IEnumerator routine)> waiting = new List<(float, IEnumerator)>();

        /// <summary>Empties the scene, the clock, the waiting coroutines and PlayerPrefs.</summary>
        public static void Reset()
        {
            objects.Clear();
            waiting.Clear();
            time = 0;
            PlayerPrefs.DeleteAll();
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }

        /// <summary>Lets the seconds pass, resuming each coroutine when its wait is over.</summary>
        public static void Advance(float seconds)
        {
            float end = time + seconds;
            while (waiting.Count > 0 && waiting.Min(w => w.at) <= end)
            {
                var next = waiting.OrderBy(w => w.at).First();
                waiting.Remove(next);
                time = next.at;
                Resume(next.routine);
            }
            time = end;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}
