// Stand-in for the Unity engine's object model (Unity 4 names): Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour, messages and attributes. Not the engine; a plain
// stand-in that lets the game's code run in the loop of Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var copy = Prefabs.Clone(go);
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object o) => Engine.Destroy(o);

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        public bool activeSelf => active;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            inScene = !Prefabs.Building;
            if (inScene) Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!inScene) return;
            if (was && !activeInHierarchy) Engine.Deactivated(this);
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy) Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponentInChildren<T>() where T : class => transform.GetComponentInChildren<T>();
        public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// A message that no script receives is silently ignored in this stub, while Unity's
        /// SendMessage by default (SendMessageOptions.RequireReceiver) logs an error.
        /// </summary>
        public void SendMessage(string method, object value = null) => Messages.Send(this, method, value, value != null);

        /// <summary>
        /// Any tag string is accepted here: a tag that is not defined gives null in this stub,
        /// unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public Renderer renderer => GetComponent<Renderer>();
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : class
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return null;
        }
        public override string ToString() => gameObject.name + " (" + GetType().FullName + ")";
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && gameObject.inScene && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Enable(this); else Messages.Call(this, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set
            {
                // As in Unity, a plain assignment keeps the world position, rotation and scale.
                Vector3 p = position, s = lossyScale; Quaternion r = rotation;
                SetParent(value, false);
                position = p; rotation = r;
                var ps = _parent != null ? _parent.lossyScale : Vector3.one;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) { parent = p; return; }
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (gameObject.inScene)
            {
                bool now = gameObject.activeInHierarchy;
                if (was && !now) Engine.Deactivated(gameObject);
                if (!was && now) Engine.Activated(gameObject);
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles => localRotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Rotate(float x, float y, float z) => localRotation = (localRotation * Quaternion.Euler(x, y, z)).Normalized();
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = (q * rotation).Normalized();
        }

        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>A child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        public new T GetComponentInChildren<T>() where T : class
        {
            if (!gameObject.activeInHierarchy && gameObject.inScene) return null;
            if (gameObject.GetComponent<T>() is T found) return found;
            foreach (var c in children)
                if (!c.gameObject.destroyed && (c.gameObject.activeSelf || !gameObject.inScene) && c.GetComponentInChildren<T>() is T f) return f;
            return null;
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return gameObject;
            foreach (var c in children.ToList())
                foreach (var g in c.Hierarchy()) yield return g;
        }
    }

    /// <summary>Unity's message calls: a method found by name, private ones too.</summary>
    public static class Messages
    {
        public static MethodInfo Find(Type t, string name, int args)
        {
            for (; t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls the message on one component; an IEnumerator result runs as a coroutine.</summary>
        public static bool Call(Component c, string method, object arg = null, bool hasArg = false)
        {
            var m = Find(c.GetType(), method, hasArg ? 1 : 0) ?? (hasArg ? null : Find(c.GetType(), method, 1));
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            var r = m.Invoke(c, args);
            if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            return true;
        }

        public static void Send(GameObject go, string method, object arg = null, bool hasArg = false)
        {
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, method, arg, hasArg);
        }
    }
}
