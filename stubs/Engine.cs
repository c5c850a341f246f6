// Stand-in for the Unity engine's object model, not the real engine: objects, components,
// messages, coroutines and the frame loop (Host), written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null and is false.
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Host.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Without a delay the object is removed at once here, while Unity defers a destroy until
        /// the current frame's update loop has ended.
        /// </summary>
        public static void Destroy(Object o, float t = 0f)
        {
            if (t > 0f) Host.later.Add((o, Host.time + t));
            else Host.Kill(o);
        }

        public static void DestroyObject(Object o, float t = 0f) => Destroy(o, t);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        internal bool kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Awake runs at once; a RectTransform takes the place of the plain Transform.
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t && transform != null)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            // Awake runs here even when the object is inactive, while Unity waits until the object
            // first becomes active.
            Host.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are searched here, unlike Unity, whose default finds components only
        /// on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        // Calls the method on every script of the object, whatever its access, with 0 or 1 argument.
        public void SendMessage(string method, object value = null)
        {
            bool found = false;
            foreach (var c in components.ToArray())
                found |= Host.Call(c, method, value) != Missing.Value;
            if (!found) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the coroutine to its first yield at once; Host runs the rest frame by frame.
        public void StartCoroutine(string methodName)
        {
            var r = new Host.Routine { owner = this, name = methodName, steps = (IEnumerator)Host.Call(this, methodName) };
            Host.routines.Add(r);
            Host.Step(r);
        }

        public void StopCoroutine(string methodName) => Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        Vector3 ToParent(Vector3 p) => localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z) + localPosition;
        Vector3 FromParent(Vector3 p)
        {
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
        Vector3 ToWorld(Vector3 p) => parent ? parent.ToWorld(ToParent(p)) : ToParent(p);
        Vector3 FromWorld(Vector3 p) => FromParent(parent ? parent.FromWorld(p) : p);

        public Vector3 position
        {
            get => parent ? parent.ToWorld(localPosition) : localPosition;
            set => localPosition = parent ? parent.FromWorld(value) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        // Keeps the world position and rotation, as the engine does by default.
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        /// <summary>
        /// Only direct children match, by exact name; Unity's lookup also takes slash-separated
        /// paths.
        /// </summary>
        public Transform FindChild(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>
    /// The host's part of the stand-in: the tests and the example build a scene, then run its
    /// frames here and clear it between runs.
    /// </summary>
    public static class Host
    {
        public const float frameTime = 0.02f;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Dictionary<string, float> touchAxes = new Dictionary<string, float>();
        public static int vibrations;
        public static List<(Rect rect, string text)> labels = new List<(Rect, string)>();
        public static Vector2? click;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, double at)> later = new List<(Object, double)>();
        internal static List<Routine> routines = new List<Routine>();
        internal static double time;
        internal static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public double wake;
            public int frame;
        }

        /// <summary>
        /// One frame of 0.02 s a count: Start, FixedUpdate, the bodies' moves, Update, OnGUI (with
        /// the host's click, if any), then coroutines and delayed destroys.
        /// </summary>
        public static void Frames(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                frame++;
                // FixedUpdate runs once a frame on the same 0.02 s step here, while Unity runs it
                // on its own fixed step, zero or more times a frame.
                time += frameTime;
                Each("Start");
                Each("FixedUpdate");
                foreach (var g in objects.ToArray())
                    foreach (var body in g.components.OfType<Rigidbody2D>())
                        if (g.activeInHierarchy) body.Move();
                Each("Update");
                labels.Clear();
                Each("OnGUI");
                click = null;
                // Coroutines resume after OnGUI here, while Unity resumes them after Update and
                // before rendering and OnGUI.
                foreach (var r in routines.ToArray())
                {
                    if (!routines.Contains(r)) continue;
                    if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                    else if (r.frame < frame && time >= r.wake - 1e-6) Step(r);
                }
                foreach (var d in later.Where(d => time >= d.at - 1e-6).ToArray())
                {
                    later.Remove(d);
                    Kill(d.obj);
                }
            }
        }

        /// <summary>Destroys every object and forgets all state, as a fresh start of the game.</summary>
        public static void Clear()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            routines.Clear();
            later.Clear();
            axes.Clear();
            touchAxes.Clear();
            labels.Clear();
            click = null;
            vibrations = 0;
            PlayerPrefs.prefs.Clear();
            SceneManagement.SceneManager.active = 0;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        static void Each(string method)
        {
            foreach (var g in objects.ToArray())
                foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!m || !m.enabled || !g.activeInHierarchy) continue;
                    if (!m.started)
                    {
                        m.started = true;
                        Call(m, "Start");
                    }
                    if (method != "Start") Call(m, method);
                }
        }

        internal static object Call(Component c, string method, object value = null)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return Missing.Value;
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Step(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.wake = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0f);
            r.frame = frame;
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            // No OnDestroy is sent here, unlike Unity, which calls it on the destroyed scripts.
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) Kill(child.gameObject);
                foreach (var k in g.components) k.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            var g = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            g.components.Clear();
            foreach (var c in original.components)
            {
                // A shallow copy: a field that points at a part of the original still points there
                // in the clone, while Unity's Instantiate points references inside the copied
                // hierarchy at the new copies.
                var k = c.Copy();
                k.gameObject = g;
                g.components.Add(k);
                if (k is MonoBehaviour m) m.started = false;
                if (k is Transform t)
                {
                    g.transform = t;
                    t.children = new List<Transform>();
                    t.parent = null;
                }
            }
            foreach (Transform child in original.transform)
            {
                var copy = Clone(child.gameObject).transform;
                copy.parent = g.transform;
                g.transform.children.Add(copy);
            }
            foreach (var k in g.components.ToArray()) Call(k, "Awake");
            return g;
        }
    }
}
