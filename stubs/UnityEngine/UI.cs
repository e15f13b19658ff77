// Stand-in for the Unity engine's UI (UnityEngine.UI): an object given one of these has a RectTransform. With it,
// UnityEngine.Events (the events that buttons and toggles raise) and the editor's UnityEventTools, which wire them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>The calls an event makes: a script's method each, with the static argument the editor gave it, if any.</summary>
    public abstract class UnityEventBase
    {
        internal List<(Delegate call, object[] arguments)> calls = new List<(Delegate, object[])>();

        protected void Call(params object[] arguments)
        {
            foreach (var (call, given) in calls.ToArray())
                try { call.DynamicInvoke(given ?? arguments); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Instantiate's copy: calls to objects in the copied hierarchy go to the copies.</summary>
        internal UnityEventBase Copy(Func<object, object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.Select(c => (Delegate.CreateDelegate(c.call.GetType(), map(c.call.Target), c.call.Method),
                c.arguments?.Select(map).ToArray())).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add((call, null));
        public void Invoke() => Call();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add((call, null));
        public void Invoke(T0 arg0) => Call(arg0);
    }
}

namespace UnityEditor.Events
{
    /// <summary>The editor's wiring of an event to a script's method, kept with the object (and copied with it).</summary>
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEngine.Events.UnityEvent e, UnityEngine.Events.UnityAction call) => e.AddListener(call);
        public static void AddPersistentListener<T0>(UnityEngine.Events.UnityEvent<T0> e, UnityEngine.Events.UnityAction<T0> call) => e.AddListener(call);
        public static void AddIntPersistentListener(UnityEngine.Events.UnityEventBase e, UnityEngine.Events.UnityAction<int> call, int argument) =>
            e.calls.Add((call, new object[] { argument }));
        public static void AddObjectPersistentListener<T>(UnityEngine.Events.UnityEventBase e, UnityEngine.Events.UnityAction<T> call, T argument)
            where T : UnityEngine.Object => e.calls.Add((call, new object[] { argument }));
    }
}
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }

    public class Text : Graphic { public string text = ""; }
    public class Selectable : EventSystems.UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        public bool isOn = true;
        public ToggleEvent onValueChanged = new ToggleEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}
