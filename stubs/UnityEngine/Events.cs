// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: events with
// persistent and runtime listeners, the UI components the game uses, and the drag handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState
    {
        Off = 0,
        EditorAndRuntime = 1,
        RuntimeOnly = 2
    }

    public abstract class UnityEventBase
    {
        class PersistentCall
        {
            public Object Target;
            public string Method;
            public object Argument;
            public UnityEventCallState State = UnityEventCallState.RuntimeOnly;
        }

        List<PersistentCall> _persistent = new List<PersistentCall>();
        List<Delegate> _calls = new List<Delegate>();

        /// <summary>A listener as the scene asset holds it: target, method and an optional fixed argument.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            _persistent.Add(new PersistentCall { Target = target, Method = methodName, Argument = argument });
        }

        public int GetPersistentEventCount() { return _persistent.Count; }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { _persistent[index].State = state; }
        public void RemoveAllListeners() { _calls.Clear(); }
        protected void AddCall(Delegate call) { _calls.Add(call); }
        protected void RemoveCall(Delegate call) { _calls.Remove(call); }

        protected void Fire(object[] args)
        {
            foreach (var p in _persistent.ToArray().Where(p => p.State != UnityEventCallState.Off && p.Target))
            {
                var a = p.Argument != null ? new[] { p.Argument } : args;
                var method = p.Target.GetType().GetMethods().First(m => m.Name == p.Method && m.GetParameters().Length == a.Length
                    && m.GetParameters().Select((pi, i) => pi.ParameterType.IsInstanceOfType(a[i])).All(ok => ok));
                method.Invoke(p.Target, BindingFlags.DoNotWrapExceptions, null, a, null);
            }
            foreach (var call in _calls.ToArray())
                call.Method.Invoke(call.Target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal UnityEventBase Clone(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy._calls = new List<Delegate>();
            copy._persistent = _persistent.Select(p => new PersistentCall
            {
                Target = p.Target != null && map.ContainsKey(p.Target) ? map[p.Target] : p.Target,
                Method = p.Method,
                Argument = p.Argument,
                State = p.State
            }).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke() { Fire(new object[0]); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { Fire(new object[] { arg0 }); }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Registered with its group while enabled; turning it on turns the group's others off.</summary>
    public class Toggle : Selectable
    {
        ToggleGroup _group;
        bool _isOn;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group = value;
                // A toggle given a new group stays registered with its old group. Unity removes it
                // from the previous group before adding it to the new one.
                if (value && isActiveAndEnabled) value.RegisterToggle(this);
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                // Turning a toggle off always succeeds here. In Unity, while the group's
                // allowSwitchOff is off, the last toggle that is on in an active group cannot be
                // turned off.
                _isOn = value;
                if (value && _group) _group.NotifyToggleOn(this);
            }
        }

        void OnEnable() { if (_group) _group.RegisterToggle(this); }
        void OnDisable() { if (_group) _group.UnregisterToggle(this); }
    }

    public class ToggleGroup : Behaviour
    {
        readonly List<Toggle> _toggles = new List<Toggle>();
        public void RegisterToggle(Toggle toggle) { if (!_toggles.Contains(toggle)) _toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { _toggles.Remove(toggle); }
        public bool AnyTogglesOn() { return _toggles.Any(t => t.isOn); }

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in _toggles.Where(t => t != on)) t.isOn = false;
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public Vector3 worldPosition;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;
    }

    public class PhysicsRaycaster : Behaviour { }
}
