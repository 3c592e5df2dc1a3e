// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events: components that hold their values,
// UnityEvent with runtime listeners and persistent (view-bound) calls, pointer handler interfaces.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Calls bound by a view: a component and one of its methods (targets are remapped when the view is cloned).
        internal readonly List<KeyValuePair<Object, MethodInfo>> persistent = new List<KeyValuePair<Object, MethodInfo>>();
        internal void InvokePersistent(object[] args)
        {
            foreach (KeyValuePair<Object, MethodInfo> call in persistent.ToArray())
                if (call.Key) call.Value.Invoke(call.Key, BindingFlags.DoNotWrapExceptions, null, call.Value.GetParameters().Length == 0 ? new object[0] : args, null);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            InvokePersistent(new object[0]);
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(new object[] { arg0 });
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public class PointerEventData
    {
    }
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual void SetNativeSize() { }
    }
    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return overrideSpriteValue ?? sprite; } set { overrideSpriteValue = value; } }
        Sprite overrideSpriteValue;
        // Sizes the RectTransform to the sprite's rect.
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            if (s && transform is RectTransform rt) rt.sizeDelta = s.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public bool alignByGeometry { get; set; }
        public TextAnchor alignment { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public float lineSpacing { get; set; } = 1;
        public bool resizeTextForBestFit { get; set; }
        public bool supportRichText { get; set; } = true;
        public VerticalWrapMode verticalOverflow { get; set; }
    }

    public class Selectable : UIBehaviour { public bool interactable { get; set; } = true; }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
        public class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }

    public class Scrollbar : Selectable
    {
        public float size { get; set; }
        /// <summary>
        /// Not clamped here, while Unity keeps a scrollbar's value between 0 and 1.
        /// </summary>
        public float value { get; set; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        float sliderValue;
        public float value
        {
            get { return sliderValue; }
            // Stored as given in this stub. Unity clamps a slider's value to its minimum and
            // maximum (0 to 1 unless changed) before comparing and notifying.
            set { if (value == sliderValue) return; sliderValue = value; onValueChanged.Invoke(value); }
        }
    }

    // isOn calls onValueChanged when it changes; a Toggle of a ToggleGroup that turns on first turns the group's others off.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        ToggleGroup toggleGroup;
        /// <summary>
        /// A toggle moved to another group stays in the old group's list here, while Unity removes
        /// it from the old group.
        /// </summary>
        public ToggleGroup group { get { return toggleGroup; } set { toggleGroup = value; if (value != null && !value.toggles.Contains(this)) value.toggles.Add(this); } }
        bool on;
        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on) return;
                on = value;
                if (value && toggleGroup != null) foreach (Toggle t in toggleGroup.toggles.ToArray()) if (t != this) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }
}
