// Stand-in of the Unity engine (not Unity's code): the UI components and events the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Kept beside the object's Transform, with the size the UI scripts set.</summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    }

}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Setting isOn to a new value raises onValueChanged.</summary>
    public class Toggle : Selectable
    {
        bool _isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get { return _isOn; } set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
    }

    /// <summary>Setting value to a new index raises onValueChanged.</summary>
    public class Dropdown : Selectable
    {
        int _value;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        /// <summary>
        /// No clamp here: Unity's Dropdown clamps a new value to the range of its options, which
        /// this stub does not keep.
        /// </summary>
        public int value { get { return _value; } set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); } }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
