// Stand-in for Unity's object model: objects, game objects, components and transforms, with
// Unity's null semantics, hierarchy and Instantiate; the lifecycle calls are made by Player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int _lastId;
        int _id = ++_lastId;
        internal bool _destroyed;
        public virtual string name { get; set; }
        public int GetInstanceID() { return _id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
        public override int GetHashCode() { return _id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object o) { Player.PendingDestroy.Add(o); }
        public static void DestroyImmediate(Object o) { Player.DestroyNow(o); }
        /// <summary>
        /// DontDestroyOnLoad does nothing here. In Unity it keeps a root object alive when another
        /// scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Player.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Clones the hierarchy with its components; references into the original point into the
        /// clone, UnityEvents are copied with their persistent listeners only.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Clone(source, null, map);
            clone.name += "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Value.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Value), map));
            clone._activeSelf = source._activeSelf;
            Player.Refresh(clone);
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o && map.TryGetValue(o, out mapped)) return mapped;
            if (value is UnityEventBase e) return e.Clone(map);
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (var i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, _activeSelf = parent != null && source._activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source._components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone leaves every list and other reference field shared with the
                // original. Remap then redirects only single Object references, Object arrays and
                // UnityEvents. Unity gives the clone its own copy of each serialized list, and
                // redirects references into the cloned hierarchy even inside lists.
                var copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.Reset(go);
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform._children.ToArray())
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        internal virtual void Reset(GameObject owner)
        {
            _id = ++_lastId;
            _destroyed = false;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _dying;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            _components.Add(new Transform { gameObject = this });
            Player.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)_components[0]; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && !_dying && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Player.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            // RequireComponent and DisallowMultipleComponent have no effect here: the component is
            // added alone and duplicates are allowed. Unity adds required components first and
            // refuses a second disallowed one.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            _components.Add(c);
            Player.Refresh(this);
            return c;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return _components.Where(c => c).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform._children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            // Inactive parents are searched too. Unity by default returns only components on
            // active objects.
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.GetComponents<T>()) return c;
            return default(T);
        }

        /// <summary>
        /// Calls the method on every MonoBehaviour; a string argument is converted to the
        /// parameter's type, as a message from the Java side carries a string. A receiver's
        /// exception is logged, as Unity does, and the caller goes on.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // An inactive object still receives the call here, and a message that no method takes
            // is dropped silently. Unity sends nothing to inactive objects and by default logs an
            // error when no receiver is found.
            foreach (var b in GetComponents<MonoBehaviour>())
                foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName))
                {
                    var ps = m.GetParameters();
                    if (ps.Length > 1 || (ps.Length == 1 && value == null)) continue;
                    try
                    {
                        var args = ps.Length == 0 ? null : new[] { ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType) };
                        m.Invoke(b, args);
                        break;
                    }
                    catch (InvalidCastException) { }
                    catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); break; }
                }
        }

        /// <summary>A name, or a path of names from a root object, among active objects.</summary>
        public static GameObject Find(string path)
        {
            // Trimming the slashes makes a leading slash meaningless here, so "/Name" finds any
            // object of that name. In Unity a leading slash limits the search to root objects.
            var names = path.Trim('/').Split('/');
            var found = names.Length == 1
                ? Player.Objects.Where(g => g.name == names[0])
                : Player.Objects.Where(g => g.transform.parent == null && g.name == names[0]);
            foreach (var name in names.Skip(1))
                found = found.SelectMany(g => g.transform._children).Select(t => t.gameObject).Where(g => g.name == name);
            return found.FirstOrDefault(g => g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            gameObject = owner;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool _awoken, _onEnabled, _started;
        public bool enabled { get { return _enabled; } set { _enabled = value; Player.Refresh(gameObject); } }
        public bool isActiveAndEnabled { get { return _onEnabled; } }

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            _awoken = _onEnabled = _started = false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> _coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            _coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines() { _coroutines.Clear(); }

        internal override void Reset(GameObject owner)
        {
            base.Reset(owner);
            _coroutines = new List<Coroutine>();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The new() constraint is required here, and Awake and OnEnable are not called. Unity's
        /// CreateInstance takes any ScriptableObject type and calls both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } }
        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position, scale = lossyScale;
            var rot = rotation;
            if (_parent != null) _parent._children.Remove(this);
            _parent = p;
            if (p != null) p._children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            Player.Refresh(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place here. In Unity the index reorders the scene's root
            // objects.
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(Math.Min(index, _parent._children.Count), this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
