/*
 * Shows one pending request row, either a person or a room, identified by an id and an integer
 * type. SetPendingRequest stores both values, and LoadUI first puts loading text in the title and
 * then fills the row from data the wrapper has cached. For received friend requests and sent room
 * requests the id is a profile id. When that profile is not cached, the cell asks for it and
 * reloads when a profile event with the same id arrives; it only listens for these events while
 * enabled. For received room requests the id is a room id, and subclasses override
 * LoadRoomRequestUI to add the message text.
 */
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Base class to wrap received/sent friend requests or join/invitation room requests
    /// </summary>
    public class UIRequestCell : UIComponent
    {
        [SerializeField]
        protected Image backgroundImage;
        [SerializeField]
        protected UIAvatar avatar;
        [SerializeField]
        protected TextWithEmoji titleLabel;
        [SerializeField]
        protected TextWithEmoji messageLabel;

        /// <summary>
        /// Holds a profile id or a room id, depending on requestType; subclasses pass it unchanged
        /// to their button callbacks.
        /// </summary>
        protected string requestId;
        protected int requestType;

        /// <summary>
        /// Handlers are attached only while the cell is enabled, and OnDisable removes the same
        /// two, so a hidden cell ignores profile events.
        /// </summary>
        private void OnEnable()
        {
            ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
        }

        private void OnDisable()
        {
            ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
            ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
        }

        public void SetPendingRequest(string profileId, int requestType)
        {
            this.requestId = profileId;
            this.requestType = requestType;

            LoadUI();
        }

        /// <summary>
        /// The title is reset before any branch runs, so a type that matches neither branch keeps
        /// the loading text and a cleared avatar.
        /// </summary>
        private void LoadUI()
        {
            ResetUI();
            if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeReceivedFriendRequest
                || requestType == (int)ELVONOEnum.RequestEventType.RequestTypeSentRoomRequest)
            {
                LoadFriendRequestUI();
            }
            else if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeReceivedRoomRequest)
            {
                LoadRoomRequestUI();
            }
        }

        private void ResetUI()
        {
            titleLabel.text = Registry.localization.GetText("General_Loading");
            avatar.Reset();
        }

        private void LoadFriendRequestUI()
        {
            // This is a cache lookup. On a miss it requests a fetch, and the later profile event
            // calls back into this method, which then takes the else branch.
            ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(requestId);
            if (profile == null)
            {
                FetchProfile(requestId);
            }
            else
            {
                avatar.LoadAvatar(profile.Avatar, true, false);
                titleLabel.text = profile.Nick;
                messageLabel.text = profile.UserMood;
            }
        }

        protected virtual void LoadRoomRequestUI()
        {
            ELVONORoom room = FIZZSDKWrapper.GetRoom(requestId);
            // A room missing from the cache leaves the loading title and cleared avatar in place,
            // because no fetch is made for rooms.
            if (room != null)
            {
                avatar.LoadAvatar(room.Avatar, true, false);
                titleLabel.text = room.Name;
            }
        }

        private void FetchProfile(string profileId)
        {
            List<string> profileIds = new List<string>();
            profileIds.Add(profileId);
            // No callback is given here, so the result reaches the cell only through the
            // OnProfilesFetched or OnUpdateProfile events.
            FIZZSDKWrapper.FetchUserProfilesRequest(profileIds, null);
        }

        private void OnProfilesFetched(List<ELVONOUserProfile> profiles)
        {
            // Same type test as LoadUI's profile branch, so cells whose id is a room id never
            // react to profile events.
            if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeReceivedFriendRequest
                || requestType == (int)ELVONOEnum.RequestEventType.RequestTypeSentRoomRequest)
            {
                foreach (ELVONOUserProfile profile in profiles)
                {
                    OnUpdateProfile(profile);
                }
            }
        }

        private void OnUpdateProfile(ELVONOUserProfile userprofile)
        {
            if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeReceivedFriendRequest
                || requestType == (int)ELVONOEnum.RequestEventType.RequestTypeSentRoomRequest)
            {
                // Each cell reloads only for its own profile. In a fetched batch of three
                // profiles, at most the one whose UserId equals requestId triggers a reload.
                if (userprofile.UserId == requestId)
                {
                    LoadFriendRequestUI();
                }
            }
        }
    }
}
