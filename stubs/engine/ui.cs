// Stand-in for Unity's UI (Text, Image, Button, Slider, Toggle, InputField), UnityEvent and the pointer events.
// Not Unity: nothing is laid out or drawn; a press is what the host's `click` command does: pointer down, pointer up, onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        /// <summary>Calls wired in the inspector: a public method of an object, by name, with an optional argument; Instantiate keeps them, pointed at the copy.</summary>
        internal readonly List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        /// <summary>Removes the calls added at run time; the inspector's stay, as in Unity.</summary>
        public void RemoveAllListeners() => listeners.Clear();
        /// <summary>The host's side: a call wired in the inspector.</summary>
        public void AddPersistentListener(Object target, string method, object arg = null) => persistent.Add((target, method, arg));
        public void Invoke()
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.target == null) continue;
                System.Reflection.MethodInfo m = p.target.GetType().GetMethod(p.method);
                Engine.call(p.target, m, m.GetParameters().Length == 0 ? null : new[] { p.arg });
            }
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); }
                catch (Exception e) { Engine.report(e); }
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> a in listeners.ToArray())
            {
                try { a(arg); }
                catch (Exception e) { Engine.report(e); }
            }
        }
    }
}

namespace UnityEngine
{
    public class Font : Object
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
        /// <summary>Unity's pressed state (Selectable.IsPressed): the base pointer down sets it, the base pointer up clears it.</summary>
        public bool is_pressed { get; private set; }
        public virtual void OnPointerDown(PointerEventData eventData) { is_pressed = true; }
        public virtual void OnPointerUp(PointerEventData eventData) { is_pressed = false; }
        /// <summary>A press as a player makes it: pointer down, pointer up, then the click.</summary>
        public void press()
        {
            if (!interactable) return;
            PointerEventData e = new PointerEventData();
            OnPointerDown(e);
            OnPointerUp(e);
            if (this is IPointerClickHandler h) h.OnPointerClick(e);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [NonSerialized]
        public UnityEvent onClick = new UnityEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        [NonSerialized]
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        float current;
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = (float)Math.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        [NonSerialized]
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
        public void OnPointerClick(PointerEventData eventData) { isOn = !isOn; }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
