// Stand-in for Unity's player loop: messages by reflection, coroutines, Invoke timers, cloning and
// destruction. The stand-in player (stubs/Player) calls Frame() 30 times a simulated second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Invocation
        {
            public string method;
            public double at;
            public float repeat;
            public bool cancelled;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        static List<Object> destroyQueue = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static event Action onFrame;

        /// <summary>Every scene object, in drawing order (later ones are drawn on top).</summary>
        public static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root.transform, list);
            return list;
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            if (t.owner.destroyed) return;
            list.Add(t.owner);
            foreach (Transform c in t.children.ToArray()) Walk(c, list);
        }

        internal static Transform TransformOf(Object o)
        {
            return o is GameObject g ? g.transform : ((Component)o).transform;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && !m.IsAbstract);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        public static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine("[error] " + e);
        }

        /// <summary>Calls a Unity message such as Awake or OnApplicationPause, if the behaviour has it.</summary>
        public static void SendMessage(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (Exception e)
            {
                LogException(e);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            SendMessage(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) SendMessage(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after) return;
            var list = new List<GameObject>();
            ActiveSubtree(go.transform, list);
            foreach (GameObject o in list)
            {
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (after)
                    {
                        if (!mb.awoken) Wake(mb);
                        else if (mb.enabled) SendMessage(mb, "OnEnable");
                    }
                    else if (mb.awoken && mb.enabled)
                    {
                        SendMessage(mb, "OnDisable");
                    }
                }
            }
        }

        static void ActiveSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.owner);
            foreach (Transform c in t.children.ToArray())
            {
                if (c.owner.activeSelf) ActiveSubtree(c, list);
            }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = src.name + "(Clone)";
            roots.Add(copy);
            if (parent != null)
            {
                Vector3 local = copy.transform.localPosition;
                copy.transform.SetParent(parent, false);
                copy.transform.localPosition = local;
            }
            if (copy.activeInHierarchy)
            {
                var list = new List<GameObject>();
                ActiveSubtree(copy.transform, list);
                foreach (GameObject o in list)
                {
                    foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
                }
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.isAsset = false;
            map[src] = go;
            map[src.transform] = go.transform;
            CopyFields(src, go, map);
            foreach (Component c in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.owner = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.owner, map);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    // Delegate and UnityEvent fields are left at the clone's defaults, unlike
                    // Unity, which copies a UnityEvent's persistent listeners into the clone.
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (value is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (value is IList l && value.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in l) nl.Add(Remap(x, map));
                return nl;
            }
            // A value that is neither a Unity object, an array nor a generic list is returned as
            // is, so the clone shares plain class instances with the original. Unity's Instantiate
            // instead gives the clone its own copy of serializable classes.
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || destroyQueue.Contains(obj)) return;
            destroyQueue.Add(obj);
        }

        /// <summary>Destroys at once what Destroy queued (Unity does this at the end of the frame).</summary>
        public static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                // A Transform passed to Destroy falls through to the last branch and is only
                // marked destroyed, whereas Unity refuses to destroy a Transform and logs an
                // error.
                if (obj is GameObject go) DestroyObject(go);
                else if (obj is Component c && !(c is Transform))
                {
                    // Only OnDestroy is sent here, and only to an awoken behaviour; Unity first
                    // sends OnDisable to an enabled behaviour it destroys.
                    if (c is MonoBehaviour mb) Retire(mb);
                    c.owner.components.Remove(c);
                    c.destroyed = true;
                }
                else obj.destroyed = true;
            }
        }

        static void DestroyObject(GameObject go)
        {
            if (go.activeInHierarchy) go.SetActive(false);
            var list = new List<GameObject>();
            Walk(go.transform, list);
            foreach (GameObject o in list)
            {
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray()) Retire(mb);
            }
            foreach (GameObject o in list)
            {
                foreach (Component c in o.components) c.destroyed = true;
                o.destroyed = true;
            }
            if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            roots.Remove(go);
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.awoken) SendMessage(mb, "OnDestroy");
            mb.StopAllCoroutines();
            mb.CancelInvoke();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Sends a message to every active behaviour, e.g. OnApplicationPause or OnApplicationQuit.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.awoken && mb.enabled) SendMessage(mb, message, args);
            }
        }

        /// <summary>Runs one frame: Start, Update, FixedUpdate, timers, coroutines, tweens, OnGUI.</summary>
        public static void Frame()
        {
            Time.Advance();
            List<MonoBehaviour> live = Live().ToList();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.awoken && mb.enabled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    SendMessage(mb, "Start");
                }
            }
            // FixedUpdate is sent exactly once per frame whatever deltaTime is, whereas Unity runs
            // it zero or more times on a fixed timestep. LateUpdate is never sent by this loop,
            // unlike Unity.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour mb in live)
                {
                    if (mb.awoken && mb.enabled && mb.started && !mb.destroyed && mb.owner.activeInHierarchy) SendMessage(mb, message);
                }
            }
            foreach (MonoBehaviour mb in live)
            {
                if (mb.destroyed || !mb.owner.activeInHierarchy) continue;
                RunInvokes(mb);
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    if (!co.done && Ready(co)) Step(co);
                }
                mb.coroutines.RemoveAll(c => c.done);
            }
            onFrame?.Invoke();
            GUI.BeginFrame();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.awoken && mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) SendMessage(mb, "OnGUI");
            }
            GUI.EndFrame();
            FlushDestroyed();
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Invocation inv in mb.invokes.ToArray())
            {
                if (inv.cancelled || Time.now < inv.at - 1e-6) continue;
                if (inv.repeat < 0) mb.invokes.Remove(inv);
                else inv.at += Math.Max(inv.repeat, Time.deltaTime);
                MethodInfo m = Find(mb.GetType(), inv.method);
                if (m == null) continue;
                try
                {
                    m.Invoke(mb, null);
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.waitFor is Coroutine other && !other.done) return false;
            return Time.frameCount >= co.resumeFrame && Time.now >= co.waitUntil - 1e-6;
        }

        internal static void Step(Coroutine co)
        {
            co.waitFor = null;
            try
            {
                while (co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    object cur = top.Current;
                    if (cur is IEnumerator nested)
                    {
                        co.stack.Push(nested);
                        continue;
                    }
                    // Any yielded value other than a nested enumerator, WaitForSeconds or
                    // Coroutine, null included, resumes on the next frame; Unity's
                    // WaitForEndOfFrame would instead resume at the end of the same frame.
                    co.resumeFrame = Time.frameCount + 1;
                    if (cur is WaitForSeconds w) co.waitUntil = Time.now + w.seconds;
                    else if (cur is Coroutine c) co.waitFor = c;
                    return;
                }
            }
            catch (Exception e)
            {
                LogException(e);
            }
            co.done = true;
        }
    }
}
