/*
 * Shows one group found by search as a row with avatar, name and a single action button whose
 * label and enabled state follow the room's privacy setting and the local user's cached status in
 * that room. SetData stores the searched room and renders the row. Pressing the button picks a
 * public join, an invite-only join request, or a password popup that leads to a password join,
 * depending on the privacy setting. Each attempt moves the button from a processing state to a
 * processed state on success, or back to the default state on error, while _isActionInProcess
 * blocks further presses. Join and join-request events, subscribed only while enabled, refresh the
 * button when they name this row's room, and they read _room without a null check, so SetData must
 * have run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using ELVONO.UI.Core;
using ELVONO.Models;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;
using ELVONO.Events;

namespace ELVONO.UI.Components {
	public class UISearchGroupCellView : UIComponent {
		[SerializeField] private Image backgroundImage;
		[SerializeField] private UIAvatar avatar;
		[SerializeField] private TextWithEmoji titleLabel;
		[SerializeField] private Button actionButton;
		[SerializeField] private Text actionButtonLabel;

		public int rowNumber { get; set; }
		public UISearchView parent;

		/// <summary>
		/// The searched room shown by this row; every button setup reads its RoomSettings and
		/// RoomId, and the event handlers compare against its RoomId.
		/// </summary>
		private ELVONOSearchedRoom _room;

		private int _updateButtonsDefaultFrameCount = -1;
		/// <summary>
		/// Set when a join request is sent and cleared when its callback for this room returns;
		/// each join entry point returns early while it is true.
		/// </summary>
		private bool _isActionInProcess = false;

		#region Initalize & Destory Methods
		protected override void Awake() {
			base.Awake();
			Initialize();
		}
		private void OnEnable() {
			ELVONOEvents.OnRoomJoined += OnRoomJoined;
			ELVONOEvents.OnJoinRequestUpdated += OnJoinRequestUpdated;

			// Added here and removed in OnDisable so that repeated enable and disable cycles leave
			// exactly one click handler.
			actionButton.onClick.AddListener(OnCellPressed);
		}
		private void OnDisable() {
			ELVONOEvents.OnRoomJoined -= OnRoomJoined;
			ELVONOEvents.OnJoinRequestUpdated -= OnJoinRequestUpdated;

			actionButton.onClick.RemoveListener(OnCellPressed);
		}

		private void Update()
		{
			if (_updateButtonsDefaultFrameCount != -1)
			{
				if (_updateButtonsDefaultFrameCount < 1)
				{
				}
				_updateButtonsDefaultFrameCount--;
			}
		}
		#endregion

		#region Method(s)
		public void SetData(ELVONOSearchedRoom room) {
			_room = room;
			LoadUI();
		}

		private void Initialize() {
		}

		private void LoadUI()
        {
			avatar.LoadAvatar(_room.Avatar);
			titleLabel.text = _room.Name;

			SetupActionButtonDefault();
			// Cleared after rendering so that a row given new data starts unlocked.
			_isActionInProcess = false;
		}

		/// <summary>
		/// Builds the resting button: first the label the privacy setting implies, then an override
		/// from the locally cached room, where Joined wins and, for the two invite-only kinds, a
		/// sent request shows a disabled Requested. If GetRoom returns null, the privacy default
		/// stays. Unknown settings hide the button.
		/// </summary>
		private void SetupActionButtonDefault()
        {
			if (actionButtonLabel == null) { return; }

			// Shown again first because the default branch of this or the other setup methods may
			// have hidden it.
			actionButton.gameObject.SetActive(true);
			ELVONORoom room = null;
			switch (_room.RoomSettings)
			{
				case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoin");
					actionButton.interactable = true;

					room = FIZZSDKWrapper.GetRoom(_room.RoomId);
					if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
						actionButton.interactable = false;
					}
					break;
				// A closed room starts disabled and only changes its label if the cache shows the
				// user already joined.
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionClosed");
					actionButton.interactable = false;

					room = FIZZSDKWrapper.GetRoom(_room.RoomId);
					if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
						actionButton.interactable = false;
					}
					break;
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequest");
					actionButton.interactable = true;

					room = FIZZSDKWrapper.GetRoom(_room.RoomId);
					if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
						actionButton.interactable = false;
					}
					else if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
						actionButton.interactable = false;
					}
					break;
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequest");
					actionButton.interactable = true;

					room = FIZZSDKWrapper.GetRoom(_room.RoomId);
					if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
						actionButton.interactable = false;
					}
					else if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
						actionButton.interactable = false;
					}
					break;
				default:
					actionButton.gameObject.SetActive(false);
					break;
			}
		}

		/// <summary>
		/// In-flight state: the label says joining or requesting and the button is disabled until
		/// the callback calls one of the other setup methods. Any setting not listed, the closed
		/// one included, hides the button.
		/// </summary>
		private void SetupActionButtonProcessing()
		{
			if (actionButtonLabel == null) { return; }

			switch (_room.RoomSettings)
			{
				case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoining");
					actionButton.interactable = false;
					break;
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequesting");
					actionButton.interactable = false;
					break;
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequesting");
					actionButton.interactable = false;
					break;
				default:
					actionButton.gameObject.SetActive(false);
					break;
			}
		}

		/// <summary>
		/// Success state. Public and closed rooms read Joined. The invite-only kinds read
		/// Requested, upgraded to Joined when the cached room already lists the user as joined; the
		/// button stays disabled either way.
		/// </summary>
		private void SetupActionButtonProcessed()
		{
			if (actionButtonLabel == null) { return; }

			ELVONORoom room = null;
			switch (_room.RoomSettings)
			{
				case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
					actionButton.interactable = false;
					break;
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
					actionButton.interactable = false;

					room = FIZZSDKWrapper.GetRoom(_room.RoomId);
					if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
					}
					break;
				case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
					actionButtonLabel.text = Registry.localization.GetText("Group_ActionRequested");
					actionButton.interactable = false;

					room = FIZZSDKWrapper.GetRoom(_room.RoomId);
					if (room != null && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
					{
						actionButtonLabel.text = Registry.localization.GetText("Group_ActionJoined");
					}
					break;
				default:
					actionButton.gameObject.SetActive(false);
					break;
			}
		}
		#endregion
		#region Button Selector Methods
		/// <summary>
		/// Closed rooms and unknown settings do nothing on press.
		/// </summary>
		private void OnCellPressed()
		{
			if (_room != null)
			{
				switch (_room.RoomSettings)
				{
					case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
						JoinPublicRoom();
						break;
					case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnly:
						JoinInviteOnlyRoom();
						break;
					case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
						ShowPasswordView();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Order matters: the busy guard, then the rejected-request check, then the processing
		/// label and lock, so that a refused press leaves the button unchanged.
		/// </summary>
		private void JoinPublicRoom()
		{
			if (_isActionInProcess) { return; }
			if (CheckAndShowGroupModRejectError(_room)) { return; }

			SetupActionButtonProcessing();
			_isActionInProcess = true;
			FIZZSDKWrapper.JoinRoomPublic(_room.RoomId, (request, error) =>
			{
				// A response that names another room returns without touching the button or
				// clearing the lock; a null request is treated as this room's.
				if (request != null && request.RoomId != _room.RoomId) { return; }
				if (error == null)
				{
					SetupActionButtonProcessed();
				}
				else
				{
					// On error the default setup re-reads the cached room, so the button shows
					// whatever status the cache holds now.
					SetupActionButtonDefault();
				}
				_isActionInProcess = false;
			});
		}

		private void JoinInviteOnlyRoom()
		{
			if (_isActionInProcess) { return; }
			if (CheckAndShowGroupModRejectError(_room)) { return; }

			SetupActionButtonProcessing();
			_isActionInProcess = true;
			FIZZSDKWrapper.JoinRoomInviteOnly(_room.RoomId, (request, error) =>
			{
				if (request != null && request.RoomId != _room.RoomId) { return; }
				if (error == null)
				{
					SetupActionButtonProcessed();
				}
				else
				{
					SetupActionButtonDefault();
				}
				_isActionInProcess = false;
			});
		}

		/// <summary>
		/// Opens an input popup when an AlertView exists and does nothing otherwise; only
		/// buttonIndex 1 passes the typed text on to the password join.
		/// </summary>
		void ShowPasswordView()
        {
			if (_isActionInProcess) { return; }

			string v1 = Registry.localization.GetText("General_Ok");
			string v2 = Registry.localization.GetText("General_Cancel");
			string v3 = Registry.localization.GetText("Settings_EnterPassword");

			if (FIZZUISDK.Instance.AlertView != null)
			{
				FIZZUISDK.Instance.AlertView.InputPopup(v3, v3, true, v2, v1, (text, buttonIndex) =>
				{
					if (buttonIndex == 1)
					{
						JoinInviteOnlyRoomPassword(text);
					}
				});
			}

		}

		/// <summary>
		/// Checks run in order: busy lock, rejected request, then length, so "abc12" (5 characters)
		/// only shows the invalid toast and returns with the button and lock unchanged, while
		/// "abc123" (6) goes on to send the request.
		/// </summary>
		public void JoinInviteOnlyRoomPassword(string password)
		{
			if (_isActionInProcess) { return; }
			if (CheckAndShowGroupModRejectError(_room)) { return; }
			if (password == null || password.Length < 6)
			{
				if (FIZZUISDK.Instance.ToastView != null)
				{
					string v = Registry.localization.GetText("Group_PasswordInvalid");
					FIZZUISDK.Instance.ToastView.Show(v);
				}
				return;
			}

			_isActionInProcess = true;
			SetupActionButtonProcessing();
			FIZZSDKWrapper.JoinRoomInviteOnlyPassword(_room.RoomId, password, (request, error) =>
			{
				if (request != null && request.RoomId != _room.RoomId) { return; }
				if (error == null)
				{
					SetupActionButtonProcessed();
				}
				else
				{
					SetupActionButtonDefault();
				}
				_isActionInProcess = false;
			});
		}

		/// <summary>
		/// Returns true only when the user's status for this searched room is JoinRequestRejected;
		/// the caller then aborts. It returns true even when no toast view exists to show the
		/// message.
		/// </summary>
		private bool CheckAndShowGroupModRejectError(ELVONOSearchedRoom room)
		{
			ELVONORoomUserStatus userStatus = Utils.GetUserStatusForSearchedRoom(room);
			if (userStatus != ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected) { return false; }

			string msg = Registry.localization.GetText("JoinRoomRequest_RoomJoinRequestDeclined");
			if (FIZZUISDK.Instance.ToastView != null)
			{
				FIZZUISDK.Instance.ToastView.Show(msg);
			}
			return true;
		}

		#endregion
		#region Event Selector(s)
		/// <summary>
		/// Fires for any join of this room, whether started here or elsewhere, and switches to the
		/// processed state; it does not clear the lock, which only the request callback or LoadUI
		/// does.
		/// </summary>
		private void OnRoomJoined(ELVONORoom room)
		{
			if (room.RoomId.Equals(_room.RoomId))
			{
				SetupActionButtonProcessed();
			}
		}

		/// <summary>
		/// Reacts only to a rejection: the localized message gets the room name through
		/// string.Format and the button returns to its default state. Other status changes are
		/// ignored.
		/// </summary>
		private void OnJoinRequestUpdated(ELVONORoom room)
		{
			if (room.RoomId == _room.RoomId)
			{
				if (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected)
				{
					if (FIZZUISDK.Instance.ToastView != null)
					{
						string rejectedText = Registry.localization.GetText("Requests_RequestRejectedByOwnerMessage");

						FIZZUISDK.Instance.ToastView.Show(string.Format(rejectedText, room.Name));
					}

					SetupActionButtonDefault();
				}
			}
		}
		#endregion
	}
}
