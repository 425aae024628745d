// Stands in for Unity's UI and events, and for TextMeshPro, so that this project's scripts build and
// run without them: buttons, sliders, images, input fields, dropdowns and texts keep their values
// and call their listeners. It is a plain stand-in, not Unity: nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) { call(); } }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) { call(arg0); } }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : Component
    {
        float current;
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>Held within the limits; a change calls onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                float before = current;
                SetValueWithoutNotify(value);
                if (current != before) { onValueChanged.Invoke(current); }
            }
        }

        public void SetValueWithoutNotify(float input) => current = Mathf.Clamp(input, minValue, maxValue);
    }

    public class RawImage : Component
    {
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }
}

namespace TMPro
{
    public abstract class TMP_InputValidator
    {
        /// <summary>Puts the character into the text itself and returns it, or returns 0 to reject it.</summary>
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : Component
    {
        public string text = "";
        public TMP_InputValidator inputValidator;
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();

        public void SetTextWithoutNotify(string input) => text = input;

        /// <summary>For the host: the player selects the field, types over its text a character at a
        /// time (each through the validator, where there is one) and leaves it, which ends the edit.</summary>
        public void Type(string typed)
        {
            string edited = "";
            int caret = 0;
            foreach (char ch in typed)
            {
                if (inputValidator != null) { inputValidator.Validate(ref edited, ref caret, ch); }
                else { edited = edited.Insert(caret++, ch.ToString()); }
            }
            text = edited;
            onEndEdit.Invoke(text);
        }
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }

    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color;
    }
}
