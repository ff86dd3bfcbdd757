// Stand-in for UnityEngine.UI.InputField: holds its text (each character passes onValidateInput), fires onValueChanged and, when focus ends, onEndEdit.
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, ISelectHandler, IDeselectHandler
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [NonSerialized] private bool Focused;

        public OnValidateInput onValidateInput { get; set; }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public string text
        {
            get { return m_Text; }
            set
            {
                string accepted = Accept(value ?? string.Empty);
                if (m_Text == accepted)
                {
                    return;
                }
                m_Text = accepted;
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>
        /// Focuses at once; Unity's InputField defers activation to its next update.
        /// </summary>
        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable())
            {
                Focused = true;
            }
        }

        public void DeactivateInputField()
        {
            if (!Focused)
            {
                return;
            }
            Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            ActivateInputField();
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
        }

        /// <summary>
        /// Applies onValidateInput only; Unity's also applies its characterValidation and
        /// characterLimit.
        /// </summary>
        private string Accept(string input)
        {
            var result = new StringBuilder();
            foreach (char typed in input)
            {
                char kept = onValidateInput == null ? typed : onValidateInput(result.ToString(), result.Length, typed);
                if (kept != '\0')
                {
                    result.Append(kept);
                }
            }
            return result.ToString();
        }
    }
}
