// Stand-in for the Unity engine: the UI's controls (UnityEngine.UI Selectable, Button, Toggle,
// Slider, Dropdown). A scene wires them to the scripts through their events; a host changes their
// value (or presses a button) and the events call their listeners as Unity's do.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        bool interactableValue = true;

        public bool interactable { get => interactableValue; set => interactableValue = value; }

        // A CanvasGroup above that is not interactable makes the control not interactable either.
        public virtual bool IsInteractable()
        {
            if (!interactableValue) return false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && !g.interactable) return false;
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // What a click or a submit does.
        internal void Press()
        {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool isOnValue;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => isOnValue;
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float minValueField, maxValueField = 1f, valueField;
        bool wholeNumbersField;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get => minValueField; set { minValueField = value; Set(valueField); } }

        public float maxValue { get => maxValueField; set { maxValueField = value; Set(valueField); } }

        public bool wholeNumbers { get => wholeNumbersField; set { wholeNumbersField = value; Set(valueField); } }

        public float value { get => wholeNumbersField ? Mathf.Round(valueField) : valueField; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, minValueField, maxValueField);
            if (wholeNumbersField) v = Mathf.Round(v);
            if (valueField == v) return;
            valueField = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }

            public OptionData(string text) => this.text = text;

            public string text { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        List<OptionData> optionList = new List<OptionData>();
        int valueField;

        public Text captionText { get; set; }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options
        {
            get => optionList;
            set
            {
                optionList = value;
                RefreshShownValue();
            }
        }

        public int value
        {
            get => valueField;
            set
            {
                if (value == valueField || optionList.Count == 0) return;
                valueField = Mathf.Clamp(value, 0, optionList.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(valueField);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = optionList.Count > 0 ? optionList[Mathf.Clamp(valueField, 0, optionList.Count - 1)].text ?? "" : "";
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options) optionList.Add(new OptionData(option));
            RefreshShownValue();
        }

        public void AddOptions(List<OptionData> options)
        {
            optionList.AddRange(options);
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            optionList.Clear();
            valueField = 0;
            RefreshShownValue();
        }
    }
}
