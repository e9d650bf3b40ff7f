// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, in memory and without rendering, as ../shared/DESIGN.md describes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Object
    {
        [SerializeField] string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineLoop.Clone(original, null);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)EngineLoop.Clone(original, parent);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)EngineLoop.Clone(original, null);
            EngineLoop.TransformOf(copy).position = position;
            return copy;
        }
        public static void Destroy(Object obj) { EngineLoop.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target) { }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t && !(c is Behaviour b && !b.enabled)) return t;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set { if (owner != null) owner.name = value; else base.name = value; }
        }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component[] GetComponents() { return owner.components.ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy && mb.awoken)
                    EngineLoop.SendMessage(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        [SerializeField] bool active = true;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            var t = new RectTransform();
            t.owner = this;
            components.Add(t);
            if (!asset) EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.owner.active) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            EngineLoop.ActivationChanged(this, before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb) EngineLoop.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.owner.activeInHierarchy) return;
            foreach (Component c in t.owner.components)
            {
                if (c is T x) list.Add(x);
            }
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, list);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 local;
        [SerializeField] Vector3 scale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 position
        {
            get
            {
                if (parentT == null) return local;
                Vector3 ps = parentT.lossyScale;
                return parentT.position + new Vector3(ps.x * local.x, ps.y * local.y, ps.z * local.z);
            }
            set
            {
                if (parentT == null) { local = value; return; }
                Vector3 ps = parentT.lossyScale;
                Vector3 d = value - parentT.position;
                local = new Vector3(Div(d.x, ps.x), Div(d.y, ps.y), Div(d.z, ps.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = scale;
                for (Transform p = parentT; p != null; p = p.parentT)
                    s = new Vector3(s.x * p.scale.x, s.y * p.scale.y, s.z * p.scale.z);
                return s;
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 world = position;
            bool before = owner.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else EngineLoop.roots.Remove(owner);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (!owner.isAsset) EngineLoop.roots.Add(owner);
            if (worldPositionStays) position = world;
            EngineLoop.ActivationChanged(owner, before);
        }
        public void SetSiblingIndex(int index)
        {
            List<Transform> list = parentT != null ? parentT.children : null;
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                if (t == p) return true;
            }
            return false;
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.Euler(axis * angle); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil;
        internal int resumeFrame;
        internal bool done;
        internal object waitFor;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<EngineLoop.Invocation> invokes = new List<EngineLoop.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            EngineLoop.Step(co);
            return co;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
        public void Invoke(string methodName, float time)
        {
            invokes.Add(new EngineLoop.Invocation { method = methodName, at = Time.time + time, repeat = -1 });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new EngineLoop.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName)
        {
            foreach (var i in invokes.Where(i => i.method == methodName)) i.cancelled = true;
            invokes.RemoveAll(i => i.method == methodName);
        }
        public void CancelInvoke()
        {
            foreach (var i in invokes) i.cancelled = true;
            invokes.Clear();
        }
    }
}
