// Stand-in for the Unity engine (UnityEngine): the object model. Objects compare equal to null once destroyed,
// Destroy is deferred to the end of the frame, Instantiate clones a whole object tree with its components' fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value ?? ""; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a._destroyed, bn = ReferenceEquals(b, null) || b._destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && _destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public int GetInstanceID() { return GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { if (!ReferenceEquals(o, null) && !o._destroyed) Scene.DestroyLater(o); }
        public static void DestroyImmediate(Object o) { if (!ReferenceEquals(o, null) && !o._destroyed) Scene.DestroyNow(o); }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject) return Cloner.Clone((GameObject)original, null);
            if (original is Component) return Cloner.Clone(((Component)original).gameObject, null).GetComponent(original.GetType());
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Cloner.CopyFields(original, copy, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        Transform _transform;
        /// <summary>
        /// Any int is stored here, where Unity's layer setter rejects values outside 0 to 31 with
        /// an error.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted here. In Unity, setting a tag that is not defined in the project
        /// throws an exception.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            _isAsset = asset;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            if (!asset) Scene.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || _isAsset) return false;
                for (Transform t = _transform; t != null; t = t.parent) if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        /// <summary>
        /// This method only notifies the scene when the object stops being active in the hierarchy.
        /// Unity also calls OnEnable as soon as an object becomes active in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            if (was && !activeInHierarchy) Scene.SendDisable(this);
        }
        public void SetActiveRecursively(bool value)
        {
            SetActive(value);
            for (int i = 0; i < _transform.childCount; i++) _transform.GetChild(i).gameObject.SetActiveRecursively(value);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = Scene.FindType(className);
            if (t == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type t)
        {
            Component c = Attach(t);
            Scene.Added(c);
            return c;
        }
        /// <summary>A new component on the object, not yet woken (no Awake).</summary>
        internal Component Attach(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c._gameObject = this;
            _components.Add(c);
            if (c is Collider) ((Collider)c).OnAdded();
            return c;
        }
        internal void RemoveComponent(Component c) { _components.Remove(c); }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type t)
        {
            foreach (Component c in _components) if (!c._destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string className)
        {
            foreach (Component c in _components) if (!c._destroyed && c.GetType().Name == className) return c;
            return null;
        }
        public T[] GetComponents<T>() where T : class
        {
            List<T> r = new List<T>();
            foreach (Component c in _components) if (!c._destroyed && c is T) r.Add(c as T);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>() where T : class
        {
            T mine = GetComponent<T>();
            if (mine != null) return mine;
            for (int i = 0; i < _transform.childCount; i++)
            {
                GameObject child = _transform.GetChild(i).gameObject;
                if (!child._activeSelf) continue;
                T found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }
        /// <summary>
        /// Inactive children and their descendants are included here. Unity's
        /// GetComponentsInChildren without includeInactive leaves out components on inactive
        /// objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> r = new List<T>(GetComponents<T>());
            for (int i = 0; i < _transform.childCount; i++) r.AddRange(_transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
            return r.ToArray();
        }

        /// <summary>Finds an active live object by name, or by a path "a/b" from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.Split('/');
            foreach (GameObject go in Scene.Live())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
                if (ok) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject == null ? null : _gameObject.transform; } }
        public override string name { get { return _gameObject == null ? base.name : _gameObject.name; } set { if (_gameObject != null) _gameObject.name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public Renderer renderer { get { return _gameObject.renderer; } }
        public Collider collider { get { return _gameObject.collider; } }
        public Animation animation { get { return _gameObject.animation; } }
        public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
        public ParticleEmitter particleEmitter { get { return _gameObject.GetComponent<ParticleEmitter>(); } }
        public ParticleSystem particleSystem { get { return _gameObject.GetComponent<ParticleSystem>(); } }
        public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type t) { return _gameObject.GetComponent(t); }
        public Component GetComponent(string className) { return _gameObject.GetComponent(className); }
        public T[] GetComponents<T>() where T : class { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return _gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            // Only disabling sends a message from here, as OnDisable when the object is active in
            // the hierarchy. Unity also calls OnEnable right away when a behaviour on an active
            // object is enabled.
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!value && _gameObject != null && _gameObject.activeInHierarchy) Scene.Send(this, "OnDisable");
            }
        }
        internal bool isActiveAndEnabled { get { return _enabled && !_destroyed && _gameObject != null && _gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal MonoBehaviour _owner;
        internal bool _done;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Nothing here checks that the object is active. Unity refuses to start a coroutine on an
        /// inactive game object and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c._owner = this;
            c._stack.Push(routine);
            Scene.StepCoroutine(c);
            if (!c._done) Scene.AddCoroutine(c);
            return c;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    /// <summary>Copies object trees for Instantiate.</summary>
    internal static class Cloner
    {
        public static GameObject Clone(GameObject src, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
            Transform s = src.transform, d = root.transform;
            d._localPosition = s.position; d._localRotation = s.rotation; d._localScale = s.localScale;
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Value is Component && !(p.Value is Transform)) Scene.Added((Component)p.Value);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.layer = src.layer; go.tag = src.tag; go._activeSelf = src._activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform st = src.transform, dt = go.transform;
            dt._localPosition = st._localPosition; dt._localRotation = st._localRotation; dt._localScale = st._localScale;
            foreach (Component c in src._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._gameObject = go;
                go._components.Add(n);
                map[c] = n;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneTree(st.GetChild(i).gameObject, map);
                child.transform.SetParentLocal(dt);
            }
            return go;
        }

        static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

        /// <summary>
        /// For user types, every public instance field that is not readonly or NonSerialized is
        /// copied by reference, whatever its type, and no private field is copied. Unity's
        /// Instantiate copies only serialized fields. Those include private fields marked
        /// SerializeField and leave out types Unity cannot serialize, such as dictionaries. Unity
        /// also gives the clone its own copies of serialized lists and plain classes, whereas here
        /// the clone shares the original's instances.
        /// </summary>
        public static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | (IsEngine(t) ? BindingFlags.NonPublic : 0);
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    object v = f.GetValue(src);
                    Object uo = v as Object;
                    if (map != null && !ReferenceEquals(uo, null) && map.TryGetValue(uo, out Object mapped)) v = mapped;
                    else if (map != null && v is Object[] items) v = Remap(items, map);
                    else if (v is Material && IsEngine(t)) v = ((Material)v).Copy();
                    f.SetValue(dst, v);
                }
            }
            if (src is Behaviour) ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled;
        }

        /// <summary>An array of objects in the copied tree points at their copies.</summary>
        static Object[] Remap(Object[] items, Dictionary<Object, Object> map)
        {
            Object[] copy = (Object[])items.Clone();
            for (int i = 0; i < copy.Length; i++)
                if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out Object mapped)) copy[i] = mapped;
            return copy;
        }
    }
}
