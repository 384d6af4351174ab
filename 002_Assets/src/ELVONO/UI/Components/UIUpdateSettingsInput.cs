/*
 * Backs one editable setting with an emoji-aware input field, an icon that signals validity, an
 * error message line and a remaining-characters counter. SetCharacterLimit turns on the length
 * checks. While the field is focused, each change updates the counter and colours the icon as
 * valid when the length lies within the limits and IsMatched holds. Focusing clears any error,
 * leaving focus clears the counter, and finishing an edit raises onSettingsUpdate with the text.
 * Listeners are attached only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using ELVONO.UI.Core;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Config;

namespace ELVONO.UI.Components
{
	public class UIUpdateSettingsInput : UIComponent
	{
		[SerializeField]
		protected Image backgroundImage;

		[SerializeField]
		protected Image icon;

		[SerializeField]
		protected InputFieldWithEmoji inputField;

		[SerializeField]
		protected Text messageText;

		[SerializeField]
		protected Text limitText;

		/// <summary>
		/// Reads and sets the field's own interactable flag; when it is false, counter and icon
		/// updates are skipped.
		/// </summary>
		public bool IsInteractable {
			get { return inputField.interactable; }
			set { inputField.interactable = value; }
		}

		public UpdateSettingsEvent onSettingsUpdate;

		private int minCharacterLimit;
		private int maxCharacterLimit = int.MaxValue;
		private bool isCharacterLimitDisaplayEnabled;
		private bool isSelected;

		/// <summary>
		/// Callers set this as an extra condition for the valid icon; it starts true, and Start and
		/// Reset set it back to true.
		/// </summary>
		private bool _isMatched = true;
		public bool IsMatched {
			get { return _isMatched;}
			set{ _isMatched = value;}
		}

		Color normalColor = new Color(0.78125f,0.78125f,0.78125f,1f);
		Color validColor = new Color(0.24609375f,0.83984375f,0.43359375f,1f);

		public InputField InputField {
			get { return inputField; }
		}

		public void UpdateConfiguration(UIUpdateSettingsInputConfig config)
		{
			UIExtentions.UpdateConfiguration (backgroundImage, config.backgroundConfig);
			UIExtentions.UpdateConfiguration (icon, config.iconConfig);
			UIExtentions.UpdateConfiguration (messageText, config.messageConfig);
		}

		void Start()
		{
			IsMatched = true;
			if(applyConfig)
			{
				UpdateConfiguration (UIConfig.updateSettingsInputConfig);
			}
		}

		public void SetText(string text, bool isPasswordInput=false)
		{
			// Text is not replaced while the user is typing; the call only logs a warning.
			if (inputField.isFocused)
			{
				Debug.LogWarning ("InputField is in focus.");
				return;
			}
			// Once switched to password mode the field stays masked; later calls with false do not
			// switch it back.
			if (isPasswordInput)
			{
				inputField.CheckEmoji = false;
				inputField.contentType = InputField.ContentType.Password;
			}
			SetErrorMessage (string.Empty);
			inputField.text = text;
			inputField.ForceUpdate ();
			UpdateIconColor ();
		}

		public string GetText()
		{
			return inputField.text;
		}

		public void SetPlaceHolderText(string text) {
			if (inputField.placeholder != null && inputField.placeholder.GetComponent<Text> () != null) {
				inputField.placeholder.GetComponent<Text> ().text = text;
			}
		}

		public void SetErrorMessage(string errMessage)
		{
			bool messageEnabled = false;
			if (!string.IsNullOrEmpty (errMessage)) {
				messageEnabled = true;
			}
			messageText.gameObject.SetActive (messageEnabled);
			messageText.text = errMessage;
			// Any call, even one with an empty message, resets the icon to the neutral colour.
			icon.color = normalColor;
		}

		public void SetCharacterLimit(int min, int max)
		{
			minCharacterLimit = min;
			maxCharacterLimit = max;
			// The field itself enforces max, so typed text cannot exceed it; min is checked only
			// for the icon colour.
			inputField.characterLimit = maxCharacterLimit;
			isCharacterLimitDisaplayEnabled = true;
		}

		public void Reset()
		{
			inputField.ResetText ();
			IsMatched = true;
			inputField.placeholder.gameObject.SetActive (true);
			messageText.gameObject.SetActive (false);
			messageText.text = string.Empty;
			icon.color = normalColor;
			if (limitText != null) {
				limitText.text = string.Empty;
			}

		}

		protected override void Awake()
		{
			applyConfig = false;

			base.Awake ();

			Initialize ();

		}

		protected void Initialize()
		{
		}

		private void OnEnable()
		{
			inputField.onEndEdit.AddListener (onEndEditEvent);
			inputField.onValueChanged.AddListener (onInputFieldValueChange);
			inputField.onSelect.AddListener (onInputFieldSelect);
			inputField.onDeselect.AddListener (onInputFieldDeselect);
		}

		private void OnDisable()
		{
			inputField.onEndEdit.RemoveListener (onEndEditEvent);
			inputField.onValueChanged.RemoveListener (onInputFieldValueChange);
			inputField.onSelect.RemoveListener (onInputFieldSelect);
			inputField.onDeselect.RemoveListener (onInputFieldDeselect);
		}

		void onInputFieldSelect() {
			isSelected = true;
			SetErrorMessage (string.Empty);
			UpdateCharacterLimitLabel ();
			UpdateIconColor ();
		}

		void onInputFieldDeselect() {
			isSelected = false;
			if(limitText != null) {
				limitText.text = string.Empty;
			}
			UpdateIconColor ();
		}

		void onEndEditEvent(string text)
		{
			onSettingsUpdate.Invoke (text);
		}

		void onInputFieldValueChange(string text) {
			// Changes made while the field is unfocused do not touch the counter or the icon.
			if (isSelected) {
				UpdateCharacterLimitLabel ();
				UpdateIconColor ();
			}
		}

		void UpdateCharacterLimitLabel() {
			int inputLimit = inputField.characterLimit;
			// In InputField a limit of 0 means unlimited, so no counter is shown; for example, a
			// limit of 20 with 7 characters shows 13.
			if (isCharacterLimitDisaplayEnabled && IsInteractable && inputLimit != 0 && limitText != null) {
				int characterCount = inputField.text.Length;
				limitText.text = (inputLimit - characterCount).ToString();
			}
		}

		void UpdateIconColor() {
			if (!isCharacterLimitDisaplayEnabled || !IsInteractable) return;
			string text = inputField.text;
			// With min 3 and max 20, "abc" turns the icon valid if IsMatched is true, while "ab"
			// keeps it neutral.
			if (text.Length>=minCharacterLimit && text.Length<=maxCharacterLimit && IsMatched) {
				icon.color = validColor;
			} else {
				icon.color = normalColor;
			} 
		}

		[System.Serializable]
		public class UpdateSettingsEvent : UnityEvent<string> { }
	}
}
