/*
 * Shows one user found by search as a selectable row: avatar, nick, and a check mark that toggles
 * on each press while the row number is reported through onSelected. When the model has no
 * profile, SetData uses the profile cached by the wrapper, or shows a loading label and requests a
 * fetch. In that case OnProfilesFetched fills in the row when a profile with a matching id
 * arrives.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

using ELVONO.UI.Core;
using ELVONO.Models;
using ELVONO.Events;

namespace ELVONO.UI.Components {
	public class UISearchUserCellView : UIComponent {
		[SerializeField] private Image backgroundImage;
		[SerializeField] private UIAvatar avatar;
		[SerializeField] private TextWithEmoji titleLabel;
		[SerializeField] private Image markImage;

		public int rowNumber { get; set; }
		/// <summary>
		/// Called with rowNumber on every press, before the mark toggles; it does not receive the
		/// new selected state.
		/// </summary>
		public Action<int> onSelected;

		private SearchedUserModel _userModel;
		private Button _button;
		private bool _isSelected;

		#region Initalize & Destory Methods
		protected override void Awake() {
			base.Awake();
			Initialize();
		}
		private void OnEnable() {
			// _button is already set because Unity runs Awake before OnEnable.
			_button.onClick.AddListener(OnCellPressed);
			ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
		}
		private void OnDisable() {
			_button.onClick.RemoveListener(OnCellPressed);
			ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
		}
		#endregion

		#region Method(s)
		public void SetData(SearchedUserModel userModel, bool isSelected) {
			_userModel = userModel;
			_isSelected = isSelected;
			UpdateMark();

			// Profile lookup order: the model's own profile, then the wrapper's cache, then a
			// fetch request whose result arrives through OnProfilesFetched.
			if (userModel.UserProfile != null)
			{
				LoadUI();
			}
			else
			{
				ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(userModel.UserId);
				if (profile == null)
				{
					titleLabel.text = Registry.localization.GetText("General_Loading");
					FIZZSDKWrapper.FetchUserProfilesRequest(new List<string> { userModel.UserId });
				}
				else
				{
					// Storing the cached profile on the model lets a later SetData with the same
					// model skip the lookup.
					_userModel.UserProfile = profile;
					LoadUI();
				}
			}
		}

		private void Initialize() {
			_button = GetComponent<Button>();
		}

		private void LoadUI() {
			avatar.LoadAvatar(_userModel.UserProfile.Avatar);
			titleLabel.text = _userModel.UserProfile.Nick;
		}

        private void OnCellPressed() {
			// toggle state
			onSelected?.Invoke(rowNumber);
			// The mark toggles locally whether or not anyone listens to onSelected.
			_isSelected = !_isSelected;
			UpdateMark();
		}

		private void UpdateMark()
        {
			markImage.gameObject.SetActive(_isSelected);
		}
		#endregion
		#region Event Selector(s)
		private void OnProfilesFetched(List<ELVONOUserProfile> userProfiles)
		{
			foreach(ELVONOUserProfile profile in userProfiles)
			{
				// Stops at the first profile with this row's user id; profiles for other users are
				// ignored.
				if (profile.UserId.Equals(_userModel.UserId))
				{
					_userModel.UserProfile = profile;
					LoadUI();
					break;
				}
			}
		}
		#endregion
	}
}
