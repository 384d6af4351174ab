/*
 * Lets the user turn password protection on or off and, when it is on, checks a password and its
 * confirmation both while typing and on request. The toggle sets IsEnabled, which clears both
 * inputs and shows or hides them. OnPasswordUpdate stores the trimmed first entry in _password,
 * and the confirmation handler and IsValid compare against it. Both inputs reject spaces as they
 * are typed. GetPassword returns the confirmation text only when protection is on and valid.
 */
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
	public class UIPasswordView : UIComponent
	{
		[System.Serializable]
		public class ValueChangeEvent : UnityEngine.Events.UnityEvent<bool>
		{
		}

		private const int PASSWORD_MIN_LENGTH = 6;

		private const int PASSWORD_MAX_LENGTH = 20;

		[SerializeField]
		private Image headerBackgroundImage;

		[SerializeField]
		private Text headerLabel;

		[SerializeField]
		private Image iconImage;

		[SerializeField]
		private UIToggle toggleButton;

		[SerializeField]
		private UIUpdateSettingsInput passwordInput;

		[SerializeField]
		private UIUpdateSettingsInput passwordConfirmInput;

		public ValueChangeEvent onValueChanged;

		private bool _isEnabled;

		/// <summary>
		/// Trimmed text of the first input, set only by OnPasswordUpdate; it stays empty until the
		/// user edits that field.
		/// </summary>
		private string _password = string.Empty;

		public bool IsEnabled
		{
			get
			{
				return _isEnabled;
			}
			set
			{
				_isEnabled = value;
				// Every set clears both inputs, so turning protection off and on again discards
				// whatever was typed.
				UpdateView();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			headerLabel.text = Registry.localization.GetText("Group_EnablePassword");
			passwordInput.SetText(string.Empty, true);
			passwordConfirmInput.SetText(string.Empty, true);
			passwordInput.SetPlaceHolderText(Registry.localization.GetText("Settings_EnterPassword"));
			passwordConfirmInput.SetPlaceHolderText(Registry.localization.GetText("Settings_ConfirmPassword"));
			passwordInput.SetCharacterLimit(6, 20);
			passwordConfirmInput.SetCharacterLimit(6, 20);
		}

		private void OnEnable()
		{
			toggleButton.onValueChanged.AddListener(OnToggleValueChange);
			passwordInput.onSettingsUpdate.AddListener(OnPasswordUpdate);
			InputField inputField = passwordInput.InputField;
			// The validator is chained onto any existing one. OnDisable removes it with a new
			// delegate, which matches because delegates compare by target and method.
			inputField.onValidateInput = (InputField.OnValidateInput)System.Delegate.Combine(inputField.onValidateInput, new InputField.OnValidateInput(OnPasswordValidate));
			passwordConfirmInput.onSettingsUpdate.AddListener(OnConfirmPasswordUpdate);
			InputField inputField2 = passwordConfirmInput.InputField;
			inputField2.onValidateInput = (InputField.OnValidateInput)System.Delegate.Combine(inputField2.onValidateInput, new InputField.OnValidateInput(OnPasswordValidate));
		}

		private void OnDisable()
		{
			toggleButton.onValueChanged.RemoveListener(OnToggleValueChange);
			passwordInput.onSettingsUpdate.RemoveListener(OnPasswordUpdate);
			InputField inputField = passwordInput.InputField;
			inputField.onValidateInput = (InputField.OnValidateInput)System.Delegate.Remove(inputField.onValidateInput, new InputField.OnValidateInput(OnPasswordValidate));
			passwordConfirmInput.onSettingsUpdate.RemoveListener(OnConfirmPasswordUpdate);
			InputField inputField2 = passwordConfirmInput.InputField;
			inputField2.onValidateInput = (InputField.OnValidateInput)System.Delegate.Remove(inputField2.onValidateInput, new InputField.OnValidateInput(OnPasswordValidate));
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns true whenever protection is off. Otherwise it checks, in order, that the first
		/// entry is 6 to 20 characters, that the confirmation equals _password, and the
		/// confirmation's length. Only the first failure gets an error message; for example, "abc"
		/// fails on length and the confirmation is never checked.
		/// </summary>
		public bool IsValid()
		{
			bool result = true;
			string text = passwordInput.GetText();
			string text2 = passwordConfirmInput.GetText();
			if (_isEnabled)
			{
				if (text.Length < 6 || text.Length > 20)
				{
					passwordInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LengthRangeMsg"), 6, 20));
					result = false;
				}
				else if (!text2.Equals(_password))
				{
					passwordConfirmInput.IsMatched = false;
					passwordConfirmInput.SetErrorMessage(Registry.localization.GetText("Settings_PasswordsMismatch"));
					result = false;
				}
				else if (text2.Length < 6 || text2.Length > 20)
				{
					passwordConfirmInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LengthRangeMsg"), 6, 20));
					result = false;
				}
			}
			return result;
		}

		public string GetPassword()
		{
			string result = string.Empty;
			// Running IsValid here also puts error messages on the inputs when validation fails.
			if (_isEnabled && IsValid())
			{
				result = passwordConfirmInput.GetText();
			}
			return result;
		}

		private void UpdateView()
		{
			passwordInput.Reset();
			passwordConfirmInput.Reset();
			toggleButton.isOn = _isEnabled;
			passwordInput.gameObject.SetActive(_isEnabled);
			passwordConfirmInput.gameObject.SetActive(_isEnabled);
		}

		private void OnToggleValueChange(bool enable)
		{
			IsEnabled = enable;
		}

		private void OnPasswordUpdate(string password)
		{
			_password = password.Trim();
			if (_password.Length < 6 || _password.Length > 20)
			{
				passwordInput.SetErrorMessage(string.Format(Registry.localization.GetText("General_LengthRangeMsg"), 6, 20));
			}
			string text = passwordConfirmInput.GetText().Trim();
			// Match status is reported only once the confirmation field has text.
			if (!string.IsNullOrEmpty(text))
			{
				if (!password.Equals(passwordConfirmInput.GetText()))
				{
					passwordConfirmInput.IsMatched = false;
					passwordConfirmInput.SetErrorMessage(Registry.localization.GetText("Settings_PasswordsMismatch"));
				}
				else
				{
					passwordConfirmInput.SetErrorMessage(string.Empty);
					passwordConfirmInput.IsMatched = true;
				}
			}
		}

		private char OnPasswordValidate(string inputText, int addedCharIndex, char addedChar)
		{
			if (addedChar == ' ')
			{
				// In a Unity InputField validator, returning '\0' drops the typed character, so a
				// space is never inserted.
				addedChar = '\0';
			}
			return addedChar;
		}

		private void OnConfirmPasswordUpdate(string confirmPassword)
		{
			confirmPassword = confirmPassword.Trim();
			if (!confirmPassword.Equals(_password))
			{
				passwordConfirmInput.IsMatched = false;
				passwordConfirmInput.SetErrorMessage(Registry.localization.GetText("Settings_PasswordsMismatch"));
			}
			else
			{
				passwordConfirmInput.IsMatched = true;
			}
		}
	}
}
