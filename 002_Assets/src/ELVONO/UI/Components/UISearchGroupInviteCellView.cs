/*
 * Shows one user as a row of a group-management search, with avatar, nick and up to two buttons
 * for that user's relation to a room: invite, cancel an invite, or accept or reject a pending join
 * request. SetupActionButton lets the parent search view swap in this row's model by ref, then
 * picks buttons and handlers from the model's UserStatus. Each button action shows a busy label,
 * disables its buttons and calls the wrapper; an error re-runs SetupActionButton, while a success
 * does nothing in the callback. On success the row changes only when one of six room events,
 * subscribed while enabled, names this user.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using ELVONO.UI.Core;
using ELVONO.Models;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;
using ELVONO.Events;
using ELVONO.Actions;

namespace ELVONO.UI.Components {
	public class UISearchGroupInviteCellView : UIComponent {
		[SerializeField] private Image backgroundImage;
		[SerializeField] private UIAvatar avatar;
		[SerializeField] private TextWithEmoji titleLabel;
		[SerializeField] private Button rightActionButton;
		[SerializeField] private Text rightActionButtonLabel;
		[SerializeField] private Button leftActionButton;
		[SerializeField] private Text leftActionButtonLabel;

		public int rowNumber { get; set; }
		[HideInInspector]
		public UISearchView parent;

		/// <summary>
		/// May be replaced by the parent view during SetupActionButton, so it can point to a
		/// different object than the one passed to SetData.
		/// </summary>
		private SearchedGroupInviteModel userModel;

		private int _updateButtonsFrameCount = -1;

		#region Initalize & Destory Methods
		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}
		private void OnEnable()
		{
			ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
			ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
			ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
			ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
			ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
			ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
		}
		private void OnDisable() 
		{
			ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
			ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
			ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
			ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
			ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
			ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
		}

		private void Update()
		{
			if (_updateButtonsFrameCount != -1)
			{
				if (_updateButtonsFrameCount < 1)
				{
				}
				_updateButtonsFrameCount--;
			}
		}
		#endregion

		#region Method(s)
		public void SetData(SearchedGroupInviteModel model) {
			userModel = model;
			LoadUI();
		}

		private void Initialize() {
		}

		void LoadUI()
		{
			avatar.LoadAvatar(userModel.UserProfile.Avatar);
			titleLabel.text = userModel.UserProfile.Nick;

			SetupActionButton();
		}

		private void SetupActionButton()
		{
			if (parent != null)
			{
				// Passed by ref so the parent can substitute its own model for this row number
				// before the status is read; with no parent the model from SetData is used
				// unchanged.
				parent.GetProcessedModel(rowNumber, ref userModel);
			}

			if (userModel.UserStatus == ELVONORoomUserStatus.RoomUserStatusNotFound)
			{
				rightActionButton.IsActiveAndEnabled(true);
				leftActionButton.IsActiveAndEnabled(false);
				rightActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Invite");
				// Handlers are cleared before adding because setup re-runs on every matching event
				// and every error; otherwise one click would call several handlers.
				rightActionButton.onClick.RemoveAllListeners();
				rightActionButton.onClick.AddListener(SendInvite);
			}
			else if (userModel.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited)
			{
				rightActionButton.IsActiveAndEnabled(true);
				leftActionButton.IsActiveAndEnabled(false);
				rightActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Cancel");
				rightActionButton.onClick.RemoveAllListeners();
				rightActionButton.onClick.AddListener(CancelInvite);
			}
			else if (userModel.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
			{
				// A pending join request shows both buttons, Accept on the left and Reject on the
				// right.
				rightActionButton.IsActiveAndEnabled(true);
				leftActionButton.IsActiveAndEnabled(true);
				rightActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Reject");
				leftActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Accept");
				rightActionButton.onClick.RemoveAllListeners();
				rightActionButton.onClick.AddListener(RejectRequest);
				leftActionButton.onClick.RemoveAllListeners();
				leftActionButton.onClick.AddListener(AcceptRequest);
			}
			else
			{
				// Any other status, such as already joined, hides both buttons.
				rightActionButton.IsActiveAndEnabled(false);
				leftActionButton.IsActiveAndEnabled(false);
			}
		}

		private void SendInvite()
		{
			rightActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Inviting");
			rightActionButton.interactable = false;

			// On error, setup is rebuilt from the model; on success nothing changes here.
			FIZZSDKWrapper.SendRoomInviteRequest(userModel.UserProfile.UserId, userModel.RoomId, (ackRequest, ackModel, error) =>
			{
				if (error != null)
                {
					SetupActionButton();
				}
			});
		}

		private void CancelInvite()
		{
			rightActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Canceling");
			rightActionButton.interactable = false;

			FIZZSDKWrapper.CancelRoomInviteRequest(userModel.UserProfile.UserId, userModel.RoomId, (request, action, error) =>
			{
				if (error != null)
				{
					SetupActionButton();
				}
			});
			return;
		}

		private void AcceptRequest()
		{
			// Without a pending request the press does nothing. Both buttons are disabled so a
			// reject cannot be sent while the accept is in flight.
			if (userModel.PendingRequest != null)
			{
				leftActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Accepting");
				leftActionButton.interactable = false;
				rightActionButton.interactable = false;

				FIZZSDKWrapper.AcceptPendingJoinRoomRequest(userModel.PendingRequest, (req, err) =>
				{
					if (err != null)
                    {
						// Revert State
						SetupActionButton();
					}
				});
			}
		}

		private void RejectRequest()
		{
			// Mirrors AcceptRequest with the Reject button and label, and also disables the Accept
			// button.
			if (userModel.PendingRequest != null)
			{
				rightActionButtonLabel.text = Registry.localization.GetText("SearchGroup_Rejecting");
				rightActionButton.interactable = false;
				leftActionButton.interactable = false;

				FIZZSDKWrapper.RejectPendingJoinRoomRequest(userModel.PendingRequest, (req, err) =>
				{
					if (err != null)
					{
						// Revert State
						SetupActionButton();
					}
				});
			}
		}
		#endregion
		#region Event Selector(s)
		private void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
		{
			// Matches on the invited user id alone, then rebuilds the buttons from the model the
			// parent hands back.
			if (action.InvitedUserId.Equals(userModel.UserProfile.UserId))
			{
				SetupActionButton();
			}
		}

		private void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
		{
			if (action.InviteUserId.Equals(userModel.UserProfile.UserId))
			{
				SetupActionButton();
			}
		}

		private void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
		{
			if (action.UserId.Equals(userModel.UserProfile.UserId))
			{
				SetupActionButton();
			}
		}

		private void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
		{
			if (action.RejectedUserId.Equals(userModel.UserProfile.UserId))
			{
				SetupActionButton();
			}
		}

		private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
		{
			// A join action may add several users, so the handler searches AddedUsers for this
			// row's user id.
			if (action.AddedUsers.Exists(userInRoom => userInRoom.UserId.Equals(userModel.UserProfile.UserId)))
			{
				SetupActionButton();
			}
		}

		private void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
		{
			if (action.LeftUserId.Equals(userModel.UserProfile.UserId))
			{
				SetupActionButton();
			}
		}
		#endregion
	}

	/// <summary>
	/// Extends a searched user with the room being managed, the user's status in that room, and the
	/// pending join request that the accept and reject actions send.
	/// </summary>
	public class SearchedGroupInviteModel : SearchedUserModel
	{
		public string RoomId;
		public ELVONORoomUserStatus UserStatus;
		public ELVONOPendingJoinRoomRequestInfo PendingRequest; 
	}
}
