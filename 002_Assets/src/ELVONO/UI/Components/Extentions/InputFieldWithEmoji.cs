/*
 * A chat input field. With CheckEmoji on, emoji typed into it are dropped; ResetText empties it and
 * ForceUpdate redraws it after its text or settings changed.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ELVONO.UI.Components.Extentions
{
    public class InputFieldWithEmoji : InputField
    {
        public bool CheckEmoji = true;

        /// <summary>
        /// Raised when the field gets and loses the focus.
        /// </summary>
        public UnityEvent onSelect = new UnityEvent();
        public UnityEvent onDeselect = new UnityEvent();

        protected override void Awake()
        {
            base.Awake();
            onValidateInput += ValidateEmoji;
        }

        public void ResetText()
        {
            text = string.Empty;
            ForceUpdate();
        }

        public void ForceUpdate()
        {
            ForceLabelUpdate();
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            onSelect.Invoke();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            base.OnDeselect(eventData);
            onDeselect.Invoke();
        }

        private char ValidateEmoji(string currentText, int charIndex, char addedChar)
        {
            if (CheckEmoji && (char.IsSurrogate(addedChar) || char.GetUnicodeCategory(addedChar) == System.Globalization.UnicodeCategory.OtherSymbol))
            {
                return '\0';
            }
            return addedChar;
        }
    }
}
