/*
 * Shows one search result with a single button that blocks or unblocks the user. SetData stores
 * the model, fills in the avatar and nickname, and then SetupButtons picks the button's label and
 * handler by checking the wrapper's blocked list. Pressing the button shows progress text,
 * disables it and sends the request. On an error the button is rebuilt at once. On success the
 * cell waits for the relationship change event, which it listens for while enabled, to rebuild the
 * button.
 */
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UISearchBlockCellView : UIComponent
    {
        public int rowNumber { get; set; }

        [SerializeField]
        UnityEngine.UI.Image backgroundImage;
        [SerializeField]
        UIAvatar avatar;
        [SerializeField]
        TextWithEmoji titleLabel;
        [SerializeField]
        UnityEngine.UI.Button actionButton;
        [SerializeField]
        UnityEngine.UI.Text actionButtonLabel;

        [HideInInspector]
        public UISearchView parent;

        SearchedBlockModel userModel;

        int _updateButtonsFrameCount = -1;

        void OnEnable()
        {
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
        }
        void OnDisable()
        {
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
        }

        private void Update()
        {
            if (_updateButtonsFrameCount != -1)
            {
                _updateButtonsFrameCount--;
            }
        }

        public void SetData(SearchedBlockModel user)
        {
            userModel = user;
            LoadUI();
            SetupButtons();
        }

        void Initialize()
        {

        }

        void LoadUI()
        {
            avatar.LoadAvatar(userModel.UserProfile.Avatar, true, false);
            titleLabel.text = userModel.UserProfile.Nick;
        }

        void SetupButtons()
        {
            // The state comes from the live blocked list every time, not from the model's
            // IsBlocked field, so it stays current after a block request succeeds.
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeBlocked))
            {
                actionButton.IsActiveAndEnabled(true);
                actionButtonLabel.SetLocalizedText(Registry.localization.GetText("SearchBlockCell_Unblock"));
                // Listeners are cleared before adding, because SetupButtons runs again on every
                // relationship change. Without this, one click would fire several requests.
                actionButton.onClick.RemoveAllListeners();
                actionButton.onClick.AddListener(UnBlockUser);
            }
            else
            {
                actionButton.IsActiveAndEnabled(true);
                actionButtonLabel.SetLocalizedText(Registry.localization.GetText("SearchBlockCell_Block"));
                actionButton.onClick.RemoveAllListeners();
                actionButton.onClick.AddListener(BlockUser);
            }
        }

        void BlockUser()
        {
            actionButtonLabel.SetLocalizedText(Registry.localization.GetText("SearchBlockCell_Blocking"));
            // Disabled so that repeated clicks cannot send duplicate requests while the first one
            // is pending.
            actionButton.interactable = false;
            FIZZSDKWrapper.BlockUserRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                {
                    // Only the failure path rebuilds here. On success the blocked list changes,
                    // and OnRelationshipsChanged swaps the button to Unblock.
                    if(ackError != null) {
                        SetupButtons();
                    }
                });
        }

        void UnBlockUser()
        {
            // Unblocking is held back while the parent has a child action in progress; blocking
            // has no such check.
            if (parent != null && parent.isChildActionInProcess)
            {
                return;
            }
            actionButtonLabel.SetLocalizedText(Registry.localization.GetText("SearchBlockCell_Unblocking"));
            actionButton.interactable = false;
            FIZZSDKWrapper.UnBlockUserRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                {
                    if(ackError != null) {
                        SetupButtons();
                    }
                });
        }

        void OnRelationshipsChanged(List<ELVONORelationshipListChange> change)
        {
            // The change list itself is ignored. Any relationship change recomputes the button
            // from the current lists.
            SetupButtons();
        }
    }

    /// <summary>
    /// Search result model for the block view. The cell above never reads IsBlocked; it asks the
    /// wrapper instead.
    /// </summary>
    public class SearchedBlockModel : SearchedUserModel
    {
        public bool IsBlocked;
    }
}
