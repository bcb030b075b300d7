// Stand-in for the Unity engine: UI controls (Selectable, Button, InputField). The host clicks a
// button through OnPointerClick and ends an edit through DeactivateInputField.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>Active, enabled and interactable: only then does it react to the pointer.</summary>
        public virtual bool IsInteractable() => interactable && IsActive();
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>Runs onClick when the button is active, enabled and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) m_OnClick?.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }

        private string m_Text = "";
        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        /// <summary>Setting a different text runs onValueChanged (as typing does).</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (value == m_Text) return;
                m_Text = value;
                m_OnValueChanged?.Invoke(value);
            }
        }

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>Ends the edit (as Enter or leaving the field does): runs onEndEdit with the text.</summary>
        public void DeactivateInputField() => m_OnEndEdit?.Invoke(m_Text);
    }
}
