// Stand-in for the Unity engine (UnityEngine): the frame loop. It keeps the live objects, sends the MonoBehaviour
// messages found by name and signature, runs coroutines, the trigger pass and the deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        static readonly List<GameObject> _live = new List<GameObject>();
        static readonly List<Component> _pendingStart = new List<Component>();
        static readonly HashSet<Component> _started = new HashSet<Component>(ReferenceEqualityComparer.Instance);
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
        static HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            _live.Clear(); _pendingStart.Clear(); _started.Clear(); _toDestroy.Clear(); _coroutines.Clear(); _contacts.Clear();
        }

        public static void Register(GameObject go) { _live.Add(go); }
        public static IEnumerable<GameObject> Live() { return _live.ToArray().Where(g => !g._destroyed); }

        public static Type FindType(string name)
        {
            if (_types.TryGetValue(name, out Type cached)) return cached;
            Type found = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false) ?? a.GetType("UnityEngine." + name, false);
                if (t != null) { found = t; break; }
            }
            if (found != null) _types[name] = found;
            return found;
        }

        static MethodInfo Message(Type t, string name, Type arg)
        {
            var key = (t, name + (arg == null ? "" : ":" + arg.Name));
            if (_messages.TryGetValue(key, out MethodInfo m)) return m;
            Type[] sig = arg == null ? Type.EmptyTypes : new[] { arg };
            for (Type b = t; b != null && b != typeof(MonoBehaviour) && m == null; b = b.BaseType)
                m = b.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, sig, null);
            if (m != null && m.ReturnType != typeof(void) && m.ReturnType != typeof(IEnumerator)) m = null;
            _messages[key] = m;
            return m;
        }

        public static bool Send(Component c, string name) { return Send(c, name, null, null); }
        public static bool Send(Component c, string name, Type argType, object arg)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = Message(c.GetType(), name, argType);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(c, arg == null && argType == null ? null : new[] { arg });
                if (r is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        public static void Added(Component c)
        {
            if (!(c is MonoBehaviour) || c._gameObject._isAsset) return;
            Send(c, "Awake");
            _pendingStart.Add(c);
        }

        public static void SendDisable(GameObject go)
        {
            foreach (Component c in go._components.ToArray()) if (c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject._activeSelf) SendDisable(t.GetChild(i).gameObject);
        }

        public static void DestroyLater(Object o) { if (!_toDestroy.Contains(o)) _toDestroy.Add(o); }

        public static void DestroyNow(Object o)
        {
            if (o._destroyed) return;
            if (o is GameObject)
            {
                GameObject go = (GameObject)o;
                // As in the engine, every component of the tree is disabled before any of them is destroyed.
                if (go.activeInHierarchy) SendDisable(go);
                DestroyTree(go);
            }
            else if (o is Component)
            {
                Component c = (Component)o;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject != null && c.gameObject.activeInHierarchy);
                if (c.gameObject != null) c.gameObject.RemoveComponent(c);
            }
            else o._destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            Transform t = go.transform;
            for (int i = t.childCount - 1; i >= 0; i--) DestroyTree(t.GetChild(i).gameObject);
            foreach (Component c in go._components.ToArray()) DestroyComponent(c, false);
            go._destroyed = true;
            if (t.parent != null) t.parent.DetachChild(t);
            _live.Remove(go);
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c._destroyed) return;
            if (active && c is Behaviour && ((Behaviour)c).enabled) Send(c, "OnDisable");
            Send(c, "OnDestroy");
            c._destroyed = true;
            _pendingStart.Remove(c);
            _started.Remove(c);
        }

        public static void AddCoroutine(Coroutine c) { _coroutines.Add(c); }

        /// <summary>Runs a coroutine up to its next yield; a yielded Coroutine holds it until it ends.</summary>
        public static void StepCoroutine(Coroutine c)
        {
            while (!c._done && c._stack.Count > 0)
            {
                IEnumerator top = c._stack.Peek();
                object cur = top.Current;
                if (cur is Coroutine && !((Coroutine)cur)._done) return;
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c._done = true; return; }
                if (!more) { c._stack.Pop(); continue; }
                if (top.Current is IEnumerator) { c._stack.Push((IEnumerator)top.Current); continue; }
                if (top.Current is Coroutine && !((Coroutine)top.Current)._done) return;
                return;
            }
            c._done = true;
        }

        static IEnumerable<Behaviour> Running() { return Running(_live.ToArray()); }
        static IEnumerable<Behaviour> Running(GameObject[] objects)
        {
            foreach (GameObject go in objects)
            {
                if (go._destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go._components.ToArray())
                    if (c is MonoBehaviour && ((Behaviour)c).isActiveAndEnabled && _started.Contains(c)) yield return (Behaviour)c;
            }
        }

        public static void Frame()
        {
            // Behaviours added by a Start start in the same frame too.
            bool started = true;
            while (started)
            {
                started = false;
                foreach (Component c in _pendingStart.ToArray())
                {
                    if (c._destroyed || !((Behaviour)c).isActiveAndEnabled) continue;
                    _pendingStart.Remove(c);
                    _started.Add(c);
                    Send(c, "Start");
                    started = true;
                }
            }
            // FixedUpdate runs exactly once each frame here, unlike Unity, which runs it on a
            // fixed time step, so zero or several times in a frame.
            foreach (Behaviour b in Running()) Send(b, "FixedUpdate");
            Triggers();
            foreach (Behaviour b in Running()) Send(b, "Update");
            foreach (Coroutine c in _coroutines.ToArray())
            {
                // Unlike Unity, where disabling a behaviour leaves its coroutines running and
                // deactivating its object stops them, a coroutine whose owner is inactive or
                // disabled is paused here and resumes when the owner runs again. Only a null owner
                // ends it.
                if (c._owner == null || !c._owner.isActiveAndEnabled) { c._done = c._done || c._owner == null; }
                else StepCoroutine(c);
            }
            _coroutines.RemoveAll(c => c._done);
            foreach (Behaviour b in Running()) Send(b, "LateUpdate");
            foreach (Camera cam in Camera.allCameras) foreach (Behaviour b in Running(new[] { cam.gameObject })) Send(b, "OnPostRender");
            GUI.BeginFrame();
            // OnGUI is sent once a frame here, unlike Unity, which calls it for each GUI event, at
            // least once for layout and once for repaint.
            foreach (Behaviour b in Running()) Send(b, "OnGUI");
            EndOfFrame();
        }

        public static void EndOfFrame()
        {
            while (_toDestroy.Count > 0)
            {
                Object[] list = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        static void Triggers()
        {
            List<Collider> cols = new List<Collider>();
            foreach (GameObject go in _live)
                if (!go._destroyed && go.activeInHierarchy)
                    foreach (Component c in go._components) if (c is Collider && ((Collider)c).enabled && !c._destroyed) cols.Add((Collider)c);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Unlike Unity, a pair reports here even when neither side has a Rigidbody.
                    // Overlap is judged by the world bounds boxes rather than the colliders'
                    // shapes, and the check runs once per frame.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (Body(a) == Body(b)) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                }
            foreach (var p in now) Contact(p, _contacts.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in _contacts) if (!now.Contains(p)) Contact(p, "OnTriggerExit");
            _contacts = now;
        }

        static GameObject Body(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent) if (t.gameObject.GetComponent<Rigidbody>() != null) return t.gameObject;
            return c.gameObject;
        }

        static void Contact((Collider, Collider) p, string message)
        {
            Notify(p.Item1, p.Item2, message);
            Notify(p.Item2, p.Item1, message);
        }

        static void Notify(Collider self, Collider other, string message)
        {
            if (self._destroyed || other._destroyed) return;
            HashSet<GameObject> targets = new HashSet<GameObject> { self.gameObject, Body(self) };
            foreach (GameObject go in targets)
                foreach (Component c in go._components.ToArray())
                    if (!c._destroyed) Send(c, message, typeof(Collider), other);
        }
    }
}
