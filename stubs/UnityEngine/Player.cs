// Stand-in for the Unity player loop: lifecycle calls, coroutines, the frame step, time, input
// and screen as the host sets them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The frame loop that Unity runs; the host and the tests call Frame once a frame.
    /// </summary>
    public static class Player
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m;
            var key = b.GetType().FullName + "." + name;
            if (!Methods.TryGetValue(key, out m))
                for (var t = b.GetType(); m == null && t != typeof(Behaviour); t = t.BaseType)
                    Methods[key] = m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Awake and OnEnable for what has become active in the hierarchy, OnDisable for what has
        /// not; leaving the hierarchy stops coroutines.
        /// </summary>
        internal static void Refresh(GameObject go)
        {
            var active = go.activeInHierarchy;
            foreach (var b in go._components.OfType<Behaviour>().ToArray())
            {
                if (b._destroyed) continue;
                if (active && !b._awoken)
                {
                    b._awoken = true;
                    Call(b, "Awake");
                    active = go.activeInHierarchy;
                }
                if (!active && b is MonoBehaviour mb) mb._coroutines.Clear();
                var on = active && b.enabled;
                if (on == b._onEnabled) continue;
                b._onEnabled = on;
                Call(b, on ? "OnEnable" : "OnDisable");
            }
            foreach (var child in go.transform._children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            var go = o as GameObject;
            if (go != null)
            {
                var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                foreach (var g in all) g._dying = true;
                Refresh(go);
                foreach (var g in all)
                {
                    foreach (var c in g._components) Kill(c);
                    g._destroyed = true;
                    Objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent._children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b._onEnabled)
                {
                    b._onEnabled = false;
                    Call(b, "OnDisable");
                }
                Kill(c);
                c.gameObject._components.Remove(c);
            }
        }

        static void Kill(Component c)
        {
            if (c is Behaviour b && b._awoken) Call(b, "OnDestroy");
            if (c is MonoBehaviour mb) mb._coroutines.Clear();
            c._destroyed = true;
        }

        static List<Behaviour> Live()
        {
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Behaviour>()).ToList();
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, LateUpdate, OnGUI, then the objects destroyed in it.
        /// </summary>
        public static void Frame()
        {
            // No FixedUpdate is called here, unlike Unity, which runs FixedUpdate on a fixed
            // physics step alongside the frame loop.
            Time.Advance();
            foreach (var b in Live())
                if (b._onEnabled && !b._started)
                {
                    b._started = true;
                    Call(b, "Start");
                }
            foreach (var b in Live()) if (b._started && b._onEnabled) Call(b, "Update");
            foreach (var mb in Live().OfType<MonoBehaviour>())
                foreach (var c in mb._coroutines.ToArray())
                    if (mb._coroutines.Contains(c) && c.Ready) c.Advance();
            foreach (var b in Live()) if (b._started && b._onEnabled) Call(b, "LateUpdate");
            GUI.Labels.Clear();
            // OnGUI runs once a frame here, unlike Unity, which calls it at least twice a frame,
            // once for each GUI event such as layout and repaint.
            foreach (var b in Live()) if (b._started && b._onEnabled) Call(b, "OnGUI");
            foreach (var o in PendingDestroy.ToArray()) DestroyNow(o);
            PendingDestroy.Clear();
        }

        /// <summary>An empty scene: every object gone, time and input back at the start.</summary>
        public static void Reset()
        {
            foreach (var g in Objects)
            {
                g._destroyed = true;
                foreach (var c in g._components) c._destroyed = true;
            }
            Objects.Clear();
            PendingDestroy.Clear();
            Time.Reset();
            Input.SetMouse(Vector3.zero, false);
            Input.touches = new Touch[0];
            GUI.Labels.Clear();
        }
    }

    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour _owner;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        float _until;
        int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        /// <summary>Never in the frame it yielded in.</summary>
        internal bool Ready
        {
            get
            {
                if (Time.frameCount == _frame) return false;
                if (_wait is WaitForSeconds || _wait is WaitForSecondsRealtime)
                    return (_wait is WaitForSeconds ? Time.time : Time.unscaledTime) >= _until;
                // WaitForEndOfFrame resumes here only in a later frame's coroutine step, unlike
                // Unity, which resumes it at the end of the same frame after rendering.
                return !(_wait is WWW www) || www.isDone;
            }
        }

        internal void Advance()
        {
            while (_stack.Count > 0)
            {
                var top = _stack.Peek();
                if (!top.MoveNext())
                {
                    _stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _wait = top.Current;
                _frame = Time.frameCount;
                if (_wait is WaitForSeconds s) _until = Time.time + s._seconds;
                if (_wait is WaitForSecondsRealtime r) _until = Time.unscaledTime + r.waitTime;
                return;
            }
            _owner._coroutines.Remove(this);
        }
    }

    public static class Time
    {
        /// <summary>The fixed length of every frame, in unscaled seconds.</summary>
        public static float captureDeltaTime = 1f / 60;
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This is simply deltaTime here, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Each frame lasts exactly captureDeltaTime here, unlike Unity, which measures real
            // elapsed time unless captureDeltaTime is set to a nonzero value.
            deltaTime = captureDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += captureDeltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            deltaTime = time = unscaledTime = 0;
            timeScale = 1;
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>The pointer as the host sets it; no key is ever pressed.</summary>
    public static class Input
    {
        static Vector3 _mouse;
        static bool _held;
        public static bool simulateMouseWithTouches = true;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 mousePosition { get { return simulateMouseWithTouches && touches.Length > 0 ? (Vector3)touches[0].position : _mouse; } }
        /// <summary>
        /// Only button 0 can ever read as held here, unlike Unity, which also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && (_held || simulateMouseWithTouches && touches.Length > 0); }
        /// <summary>
        /// Always false here, unlike Unity, which reports the key pressed this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }

        public static void SetMouse(Vector3 position, bool held)
        {
            _mouse = position;
            _held = held;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, unlike Unity, which reports the real window or display
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
