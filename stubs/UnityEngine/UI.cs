// Stand-in for Unity's UI and event types (not rebuilt here): buttons, labels, images, sliders and
// scroll views keep their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Text : Behaviour
    {
        public string text = "";
    }
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
    public class Slider : Behaviour
    {
        public float value;
    }
    public class ScrollRect : Behaviour
    {
        float position;
        // The content cannot scroll past either end, so the position stays between 0 and 1.
        public float horizontalNormalizedPosition { get => position; set => position = Mathf.Clamp01(value); }
    }
}
