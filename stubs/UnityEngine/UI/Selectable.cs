// Engine stand-in: UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, InputField, Dropdown) that keep their values and raise their events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        // A clone copies this component's fields; the owner id gives each instance its own listeners, as in Unity.
        ButtonClickedEvent click;
        int clickOwner;
        public ButtonClickedEvent onClick
        {
            get { if (clickOwner != GetInstanceID()) { click = new ButtonClickedEvent(); clickOwner = GetInstanceID(); } return click; }
            set { click = value; clickOwner = GetInstanceID(); }
        }

        // Stand-in for a user's click: invokes onClick when the button is active and interactable.
        public void Click()
        {
            if (isActiveAndEnabled && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        ToggleEvent changed;
        int changedOwner;
        public ToggleEvent onValueChanged
        {
            get { if (changedOwner != GetInstanceID()) { changed = new ToggleEvent(); changedOwner = GetInstanceID(); } return changed; }
            set { changed = value; changedOwner = GetInstanceID(); }
        }

        bool on;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // The group is told even when it or this toggle is inactive, and a toggle may go
                // off and leave none on; Unity keeps the last one on unless allowSwitchOff is set.
                if (on && group != null) group.NotifyToggleOn(this);
                onValueChanged.Invoke(on);
            }
        }

        ToggleGroup groupValue;
        public ToggleGroup group
        {
            get => groupValue;
            set
            {
                if (groupValue != null) groupValue.toggles.Remove(this);
                groupValue = value;
                if (value == null) return;
                if (!value.toggles.Contains(this)) value.toggles.Add(this);
                if (on) value.NotifyToggleOn(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        // Turns the group's other toggles off.
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in toggles.ToArray())
                if (t != toggle && t != null) t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        float min, max = 1f, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>
        /// Setting the value raises no event, unlike Unity's Slider, which invokes onValueChanged
        /// when the value changes.
        /// </summary>
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }

    public class Scrollbar : Selectable
    {
        float current;
        public float value { get => current; set => current = Mathf.Clamp01(value); }
    }

    public class InputField : Selectable
    {
        string textValue = "";
        public string text { get => textValue; set => textValue = value ?? ""; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        [SerializeField] Text m_CaptionText;
        readonly List<OptionData> optionList = new List<OptionData>();
        int current;

        public Text captionText { get => m_CaptionText; set { m_CaptionText = value; RefreshShownValue(); } }
        public List<OptionData> options => optionList;
        public int value
        {
            get => current;
            // With no options the value becomes 0 here, where Unity gives -1; no onValueChanged is
            // raised, unlike Unity.
            set { current = Mathf.Clamp(value, 0, Mathf.Max(0, optionList.Count - 1)); RefreshShownValue(); }
        }

        public void AddOptions(List<OptionData> options) { optionList.AddRange(options); RefreshShownValue(); }
        public void ClearOptions() { optionList.Clear(); current = 0; RefreshShownValue(); }

        // The caption shows the selected option's text.
        public void RefreshShownValue()
        {
            if (m_CaptionText != null) m_CaptionText.text = optionList.Count > 0 ? optionList[current].text : "";
        }
    }
}
