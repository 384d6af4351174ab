/*
 * A popup over the chat with a title, a message, an optional text input and one or two buttons.
 * Button index 0 is the cancel (left) button, 1 the ok (right) one.
 */
using System;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIAlertView : MonoBehaviour
    {
        [SerializeField]
        private Text titleLabel;
        [SerializeField]
        private Text messageLabel;
        [SerializeField]
        private InputField inputField;
        [SerializeField]
        private Button leftButton;
        [SerializeField]
        private Button rightButton;

        /// <summary>
        /// onClose gets the typed text and the pressed button's index, 0 for cancel and 1 for ok;
        /// the input is emptied and masked when isPassword is set.
        /// </summary>
        public void InputPopup(string title, string message, bool isPassword, string cancelText, string okText, Action<string, int> onClose)
        {
            Open(title, message, true, cancelText, okText);
            inputField.text = string.Empty;
            inputField.contentType = isPassword ? InputField.ContentType.Password : InputField.ContentType.Standard;
            // Listeners are added after Open, which clears each button's earlier listeners, so
            // only this popup's handlers remain.
            leftButton.onClick.AddListener(() => Close(onClose, 0));
            rightButton.onClick.AddListener(() => Close(onClose, 1));
        }

        /// <summary>
        /// Each callback runs after the popup is hidden; either one may be null.
        /// </summary>
        public void TwoButtonPopup(string title, string message, string leftText, Action onLeft, string rightText, Action onRight)
        {
            Open(title, message, false, leftText, rightText);
            leftButton.onClick.AddListener(() => Close(onLeft));
            rightButton.onClick.AddListener(() => Close(onRight));
        }

        public void ShowNetworkUnavailablityPopup()
        {
            OneButtonPopup(Registry.localization.GetText("General_NetworkUnavailableTitle"),
                Registry.localization.GetText("General_NetworkUnavailableMessage"));
        }

        public void ShowPrivilegedUserPopup()
        {
            OneButtonPopup(Registry.localization.GetText("General_PrivilegedUserTitle"),
                Registry.localization.GetText("General_PrivilegedUserMessage"));
        }

        private void OneButtonPopup(string title, string message)
        {
            // A null left text hides the left button, leaving only the ok button.
            Open(title, message, false, null, Registry.localization.GetText("General_Ok"));
            rightButton.onClick.AddListener(() => Close(null));
        }

        private void Open(string title, string message, bool withInput, string leftText, string rightText)
        {
            titleLabel.text = title;
            messageLabel.text = message;
            inputField.gameObject.SetActive(withInput);
            SetupButton(leftButton, leftText);
            SetupButton(rightButton, rightText);
            gameObject.SetActive(true);
        }

        private static void SetupButton(Button button, string text)
        {
            button.onClick.RemoveAllListeners();
            // A button with null or empty text is hidden. Its listeners are removed either way, so
            // a hidden button keeps no handler from an earlier popup.
            button.gameObject.SetActive(!string.IsNullOrEmpty(text));
            Text label = button.GetComponentInChildren<Text>();
            if (label != null)
            {
                label.text = text;
            }
        }

        /// <summary>
        /// The popup is hidden before the callback runs, so the callback can open another popup on
        /// this same view.
        /// </summary>
        private void Close(Action onClose)
        {
            gameObject.SetActive(false);
            if (onClose != null)
            {
                onClose();
            }
        }

        /// <summary>
        /// Hiding does not clear the input, so the callback gets the typed text even when cancel
        /// was pressed.
        /// </summary>
        private void Close(Action<string, int> onClose, int buttonIndex)
        {
            gameObject.SetActive(false);
            if (onClose != null)
            {
                onClose(inputField.text, buttonIndex);
            }
        }
    }
}
