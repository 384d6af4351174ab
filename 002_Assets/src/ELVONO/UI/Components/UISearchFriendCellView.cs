/*
 * Shows one search result with up to two buttons whose meaning follows the user's current
 * relationship to the local player. SetupButtons checks, in a fixed order, the friends list, the
 * received-request list, the sent-request list and then the profile's IsPrivileged flag, and the
 * first match decides the buttons. The click handlers repeat the same list checks at the moment of
 * the click to choose which request to send. Each handler shows progress text, disables both
 * buttons and calls the wrapper. An error rebuilds the buttons at once, while a success waits for
 * the relationship change event, which the cell listens for while enabled.
 */
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UISearchFriendCellView : UIComponent
    {
        public int rowNumber { get; set; }

        [SerializeField]
        UnityEngine.UI.Image backgroundImage;
        [SerializeField]
        UIAvatar avatar;
        [SerializeField]
        TextWithEmoji titleLabel;
        [SerializeField]
        UnityEngine.UI.Button rightButton;
        [SerializeField]
        UnityEngine.UI.Text rightButtonLabel;
        [SerializeField]
        UnityEngine.UI.Button leftButton;
        [SerializeField]
        UnityEngine.UI.Text leftButtonLabel;

        /// <summary>
        /// Public and assignable from the Inspector, but never read in this class.
        /// </summary>
        public UISearchView parent;

        SearchedFriendModel userModel;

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

        public void SetData(SearchedFriendModel user)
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
            // Order matters: a user who is in the friends list and also in a request list is shown
            // as a friend, with only the Unfriend button.
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeFriends))
            {
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(true);
                // Listeners are cleared before each add, because this method runs again on every
                // relationship change and handlers would otherwise stack up.
                rightButtonLabel.SetLocalizedText("SearchFriend_Unfriend");

                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests))
            {
                // Only the received-request state uses both buttons: the left one accepts and the
                // right one rejects.
                leftButton.IsActiveAndEnabled(true);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_Reject");
                leftButtonLabel.SetLocalizedText("SearchFriend_Accept");

                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);

                leftButton.onClick.RemoveAllListeners();
                leftButton.onClick.AddListener(OnLeftButtonPressed);

            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeSentFriendRequests))
            {
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_Cancel");

                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
            }
            else if (!userModel.UserProfile.IsPrivileged)
            {
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(false);
            }
            else
            {
                // A privileged user with no relationship gets a single Add Friend button;
                // OnRightButtonPressed reaches its final else branch for this case.
                leftButton.IsActiveAndEnabled(false);
                rightButton.IsActiveAndEnabled(true);
                rightButtonLabel.SetLocalizedText("SearchFriend_AddFriend");

                rightButton.onClick.RemoveAllListeners();
                rightButton.onClick.AddListener(OnRightButtonPressed);
            }
        }

        void OnLeftButtonPressed()
        {
            // The list is checked again at click time. If the request has disappeared since setup,
            // the click does nothing and both buttons stay interactable.
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests))
            {
                leftButtonLabel.SetLocalizedText("SearchFriend_Accepting");
                // Both buttons are disabled so that Reject cannot be pressed while an Accept
                // request is still pending.
                leftButton.interactable = false;
                rightButton.interactable = false;
                FIZZSDKWrapper.AcceptFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                    {
                        // On failure the buttons are rebuilt from the lists. On success the
                        // received-request list changes and OnRelationshipsChanged rebuilds them.
                        if(ackError != null) {
                            SetupButtons();
                        } 
                    });
            }
        }

        void OnRightButtonPressed()
        {
            // Same check order as SetupButtons, so the request that is sent matches the label the
            // user saw. A friend row sends an unfriend request, not a cancel.
            if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeFriends))
            {
                rightButtonLabel.SetLocalizedText("SearchFriend_Removing");
                leftButton.interactable = false;
                rightButton.interactable = false;
                FIZZSDKWrapper.UnfriendUserRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                    {
                        if (ackError != null)
                        {
                            SetupButtons();
                        }
                    });
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests))
            {
                rightButtonLabel.SetLocalizedText("SearchFriend_Rejecting");
                leftButton.interactable = false;
                rightButton.interactable = false;
                // Reject runs only while the user is still in the received-request list. Otherwise
                // the click falls through to the later branches.
                FIZZSDKWrapper.RejectFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                    {
                        if(ackError != null) {
                            SetupButtons();
                        } 
                    });
            }
            else if (FIZZSDKWrapper.IsUserInRelationshipList(userModel.UserProfile.UserId, ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeSentFriendRequests))
            {
                rightButtonLabel.SetLocalizedText("SearchFriend_Canceling");
                leftButton.interactable = false;
                rightButton.interactable = false;
                // Cancel applies only to a request this player sent. Progress text and disabled
                // buttons last until the list changes or an error rebuilds the row.
                FIZZSDKWrapper.CancelFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                    {
                        if(ackError != null) {
                            SetupButtons();
                        }
                    });
            }
            else
            {
                // Reached when the user is in none of the three lists. SetupButtons shows this
                // button in that case only for privileged profiles.
                rightButtonLabel.SetLocalizedText("SearchFriend_Adding");
                leftButton.interactable = false;
                rightButton.interactable = false;
                // The request is sent and the buttons stay disabled. A successful send moves the
                // user into the sent-request list, which then brings up the Cancel button.
                FIZZSDKWrapper.SendFriendRequest(userModel.UserProfile.UserId, delegate (Requests.IFIZZChangeRelationshipRequest ackRequest, ELVONOError ackError)
                    {
                        if(ackError != null) {
                            SetupButtons();
                        }
                    });
            }
        }

        void OnRelationshipsChanged(List<ELVONORelationshipListChange> change)
        {
            // The change details are ignored. Any relationship change recomputes both buttons from
            // the current lists.
            SetupButtons();
        }
    }


    /// <summary>
    /// Search result model for the friend view. The cell above reads neither added field; it asks
    /// the wrapper for relationships instead.
    /// </summary>
    public class SearchedFriendModel : SearchedUserModel
    {
        public bool IsInAnyRelationship;
        public ELVONOEnum.ELVONORelationshipListType Relationship;
    }
}
