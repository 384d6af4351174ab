/*
 * Shows pending friend or room requests as one scrolling list with a "received" section above a
 * "sent" section. A public Show or Set method picks the mode in requestType, and LoadUI refills
 * two string lists from FIZZSDKWrapper. The CustomScrollRect then pulls rows back through the
 * ICustomScrollRectDataSource methods at the end of the class, which map each row index onto a
 * header or a list entry. While enabled, ELVONOEvents handlers patch those same lists in place and
 * refresh the scroll view. Accept, reject and cancel taps on cells go through the wrapper, guarded
 * by requestInProgress so only one runs at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.UI.Core;
using ELVONO.UI.Components.Extentions;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The component is both the controller and the row source for its own CustomScrollRect. It
    /// owns the two id lists that every mode, event handler and row binding reads and writes.
    /// </summary>
    public class UIRequestsView : UIComponent, ICustomScrollRectDataSource
    {
        /// <summary>
        /// Mode values stored in requestType. Each load step, event handler, action and header
        /// title branches on them.
        /// </summary>
        public const int TYPE_FRIEND_REQUESTS   = 1;
        /// <summary>
        /// Overall room mode: rows are room ids, invitations received on one side and join requests
        /// this user sent on the other.
        /// </summary>
        public const int TYPE_ROOM_REQUESTS     = 2;
        /// <summary>
        /// Single-room mode for the room in roomId: rows are user ids that asked to join (received)
        /// and member profile ids still in the invited state (sent).
        /// </summary>
        public const int TYPE_SPECIFIC_ROOM_REQUESTS     = 3;

        [SerializeField] private Image backgroundImage;

        /// <summary>
        /// Must be assigned in the inspector. Initialize registers this component as its data
        /// source, and every list change ends with RefreshContent on it.
        /// </summary>
        [SerializeField] private CustomScrollRect scrollRect;

        /// <summary>
        /// Prefab templates filled by LoadResources and cloned in GetListItem. The single header
        /// prefab serves both section titles.
        /// </summary>
        private UIRequestHeader requestHeaderCell;
        private UIRequestSentCell requestSentCell;
        private UIRequestReceivedCell requestReceivedCell;

        /// <summary>
        /// Set only by ShowPendingRoomRequests. It is read by the single-room loads,
        /// GetPendingJoinRoomRequest, CancelRoomInviteRequest and the room-id filters of the
        /// single-room event handlers.
        /// </summary>
        private string roomId;
        /// <summary>
        /// Starts at 0, which matches no mode. Until a Show or Set call, LoadUI fills no list and
        /// every event handler ignores its event.
        /// </summary>
        private int requestType;
        /// <summary>
        /// Set when an accept, reject or cancel starts and cleared in its callback whether or not
        /// it failed, so taps made while a call is pending are dropped. The mode switches clear it
        /// too.
        /// </summary>
        private bool requestInProgress;

        /// <summary>
        /// Prefabs, lists and the scroll view's data source are ready before any Show call can
        /// trigger LoadUI.
        /// </summary>
        protected override void Awake ()
        {
            base.Awake();
            Initialize ();
        }

        #region Event handling
        /// <summary>
        /// Handlers stay subscribed only while the component is enabled, so a disabled view keeps
        /// stale lists until the next LoadUI. Every += here has a matching -= in OnDisable.
        /// </summary>
        void OnEnable()
        {
            ELVONOEvents.OnRelationshipsAvailable += OnRelationshipsAvailable;
            ELVONOEvents.OnRelationshipsChanged += OnRelationshipsChanged;
            ELVONOEvents.OnRoomInviteReceived += OnRoomInviteReceived;
            ELVONOEvents.OnJoinRequestUpdated += OnJoinRequestUpdated;
            ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
            ELVONOEvents.OnPendingJoinRoomRequestsUpdated += OnPendingJoinRoomRequestsUpdated;
            ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
            ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
            ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
        }

        void OnDisable()
        {
            ELVONOEvents.OnRelationshipsAvailable -= OnRelationshipsAvailable;
            ELVONOEvents.OnRelationshipsChanged -= OnRelationshipsChanged;
            ELVONOEvents.OnRoomInviteReceived -= OnRoomInviteReceived;
            ELVONOEvents.OnJoinRequestUpdated -= OnJoinRequestUpdated;
            ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
            ELVONOEvents.OnPendingJoinRoomRequestsUpdated -= OnPendingJoinRoomRequestsUpdated;
            ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
            ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
            ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
        }
        #endregion  // Event handling

        /// <summary>
        /// Switch to a mode to show pending friend requests.
        /// </summary>
        public void ShowPendingFriendRequests ()
        {
            // Clearing the guard lets the new mode take taps at once, without waiting on a
            // callback from the previous mode.
            requestInProgress = false;
            requestType = TYPE_FRIEND_REQUESTS;
            // Passing true jumps the scroll view back to the top, because the content belongs to a
            // different mode.
            LoadUI (true);
        }

        /// <summary>
        /// Switch to a mode to show pending overall room requests.
        /// </summary>
        /// <param name="roomId">Room identifer.</param>
        public void ShowPendingRoomRequests(string roomId = "")
        {

            // Same reset as the other mode switches, so the first tap in the new mode is never
            // dropped.
            requestInProgress = false;
            this.roomId = roomId;
            // Only the exact empty string selects overall mode. Any other value, null included,
            // selects single-room mode for that id.
            if (roomId == string.Empty) 
            {
                requestType = TYPE_ROOM_REQUESTS;
            }
            else 
            {
                //only to give flexibility to show pending requests to show only specific room invites/requests.
                requestType = TYPE_SPECIFIC_ROOM_REQUESTS;
            }
            // Single-room mode loads through FIZZSDKWrapper.GetRoom(roomId), so roomId should name
            // a room the wrapper can return.
            LoadUI (true);
        }

        /// <summary>
        /// Change the type of request(s) to show.
        /// </summary>
        /// <param name="requestType">Friend-request or room-request</param>
        public void SetRequestsType (int requestType)
        {
            requestInProgress = false;
            // The value is stored unchecked. Anything other than the three constants makes LoadUI
            // load nothing and leaves the list showing only the two headers.
            this.requestType = requestType;
            LoadUI(true);
        }

        //-------------------------------------------------------
        // Private methods.
        //-------------------------------------------------------
        List<string> sentRequestsList;
        /// <summary>
        /// Each list holds bare ids in display order: user ids in friend mode, room ids in overall
        /// room mode, and user or profile ids in single-room mode. GetItemType and GetListItem
        /// derive row positions from their counts.
        /// </summary>
        List<string> receivedRequetsList;

        private void Initialize ()
        {
            // The ?? checks make this repeatable. LoadUI calls it on every reload, but existing
            // prefabs and lists are kept, so items already in the lists survive until the load
            // methods clear them.
            LoadResources ();
            sentRequestsList = sentRequestsList ?? new List<string> ();
            receivedRequetsList = receivedRequetsList ?? new List<string> ();
            scrollRect.Initialize (this);
        }

        private void LoadResources ()
        {
            // Each prefab is loaded by its path only the first time and then reused as a template
            // for every new cell.
            requestReceivedCell = requestReceivedCell ?? Utils.LoadPrefabs<UIRequestReceivedCell> ("Widgets/Requests/RequestReceivedCell");
            requestSentCell = requestSentCell ?? Utils.LoadPrefabs<UIRequestSentCell> ("Widgets/Requests/RequestSentCell");
            requestHeaderCell = requestHeaderCell ?? Utils.LoadPrefabs<UIRequestHeader> ("Widgets/Requests/RequestHeaderCell");

        }

        /// <summary>
        /// Every mode runs the same sequence: ensure resources, rebuild both lists for the current
        /// mode, then refresh the scroll view so it re-reads the item count and rows.
        /// </summary>
        private void LoadUI (bool resetScroll = false)
        {
            Initialize();
            if (requestType == TYPE_FRIEND_REQUESTS)
            {
                LoadPendingFriendRequests ();
            }
            else if (requestType == TYPE_ROOM_REQUESTS)
            {
                LoadPendingRoomRequests ();
            }
            else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS)
            {
                LoadPendingSpecificRoomRequests ();
            }

            scrollRect.RefreshContent ();

            // Only the mode switches pass true. The relationships-available reload keeps the
            // current scroll position.
            if (resetScroll) scrollRect.GoToScrollItem (0);
        }


        /// <summary>
        /// Looks up the full pending-request record for a user id by a linear scan of roomId's
        /// pending list. It returns the first match, or null when the user has no pending request,
        /// for example after another admin has already handled it.
        /// </summary>
        private ELVONOPendingJoinRoomRequestInfo GetPendingJoinRoomRequest(string userId)
        {
            ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo = null;
            IList<ELVONOPendingJoinRoomRequestInfo> pendingJoinRoomRequests = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList (roomId);
            foreach (ELVONOPendingJoinRoomRequestInfo request in pendingJoinRoomRequests) 
            {
                if (request.UserId == userId) 
                {
                    pendingJoinRoomRequestInfo = request;
                    break;
                }
            }
            return pendingJoinRoomRequestInfo;
        }

        // Friend requests.
        private void LoadPendingFriendRequests ()
        {
            // The received list is filled first, but the two lists are independent, so the order
            // does not change the result.
            LoadPendingReceivedFriendRequests ();
            LoadPendingSentFriendRequests ();
        }

        void LoadPendingReceivedFriendRequests()
        {
            // Cleared before filling, so a null relationship list leaves the section empty instead
            // of keeping old entries.
            receivedRequetsList.Clear ();
            ELVONORelationshipList friendRequestsList = FIZZSDKWrapper.GetRelationshipList (ELVONO.ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests);
            if (friendRequestsList != null)
            {
                foreach (var user in friendRequestsList.Users)
                {
                    // The Contains check keeps each user once even if the source lists them twice,
                    // so no duplicate rows are shown.
                    if (receivedRequetsList.Contains (user)) 
                    {
                        continue;
                    }
                    receivedRequetsList.Add (user);
                }
            }
        }

        void LoadPendingSentFriendRequests()
        {
            // Same rebuild as the received side, but from the sent-friend-requests relationship
            // list.
            sentRequestsList.Clear ();
            ELVONORelationshipList friendRequestsList = FIZZSDKWrapper.GetRelationshipList (ELVONO.ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeSentFriendRequests);
            if (friendRequestsList != null)
            {
                foreach (var user in friendRequestsList.Users)
                {
                    if (sentRequestsList.Contains (user)) 
                    {
                        continue;
                    }
                    sentRequestsList.Add (user);
                }
            }
        }

        // Overall room requests.
        private void LoadPendingRoomRequests ()
        {
            LoadPendingReceivedRoomRequests ();
            LoadPendingSentRoomRequests ();
        }

        void LoadPendingReceivedRoomRequests()
        {
            // In overall room mode, the received side is every user room the current user is
            // invited to, keyed by room id.
            receivedRequetsList.Clear ();
            List<string> invitedRooms  = FIZZSDKWrapper.GetRoomIds (ELVONO.ELVONOEnum.ELVONORoomType.RoomTypeUserRoom, ELVONORoomFilterList.Create(ELVONO.ELVONOEnum.ELVONORoomFilter.RoomFilterInvited));
            foreach (var roomId in invitedRooms)
            {
                if (receivedRequetsList.Contains (roomId)) 
                {
                    continue;
                }
                receivedRequetsList.Add (roomId);
            }
        }

        void LoadPendingSentRoomRequests()
        {
            sentRequestsList.Clear ();
            // The sent side is every user room this user has a join request pending for, taken
            // from the same room query with the join-request-sent filter.
            List<string> sentRequestsForRooms = FIZZSDKWrapper.GetRoomIds (ELVONO.ELVONOEnum.ELVONORoomType.RoomTypeUserRoom, ELVONORoomFilterList.Create(ELVONO.ELVONOEnum.ELVONORoomFilter.RoomFilterJoinRequestSent));
            foreach (var roomId in sentRequestsForRooms)
            {
                if (sentRequestsList.Contains (roomId)) 
                {
                    continue;
                }
                sentRequestsList.Add (roomId);
            }
        }

        // Specific room requests only.
        private void LoadPendingSpecificRoomRequests ()
        {
            LoadPendingReceivedSpecificRoomRequests ();
            LoadPendingSentSpecificRoomRequests ();
        }

        void LoadPendingReceivedSpecificRoomRequests()
        {
            receivedRequetsList.Clear ();

            // The received side for one room is each user with a pending join request on roomId,
            // so accept and reject later pass a user id here.
            IList<ELVONOPendingJoinRoomRequestInfo> pendingJoinRoomRequests = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList(roomId);
            for (int i = 0; i < pendingJoinRoomRequests.Count; i++)
            {
                ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo = pendingJoinRoomRequests[i];
                if (receivedRequetsList.Contains (pendingJoinRoomRequestInfo.UserId)) 
                {
                    continue;
                }
                receivedRequetsList.Add (pendingJoinRoomRequestInfo.UserId);
            }
        }

        void LoadPendingSentSpecificRoomRequests()
        {
            sentRequestsList.Clear ();
            // The sent side is derived from membership: any member of the room whose status is
            // still invited counts as an invitation that is out and not yet answered.
            ELVONORoom room = FIZZSDKWrapper.GetRoom (roomId);
            foreach (var roomUser in room.MembersList) 
            {
                if (roomUser.UserStatus == ELVONO.ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusInvited) 
                {
                    if (sentRequestsList.Contains (roomUser.ProfileId)) 
                    {
                        continue;
                    }
                    sentRequestsList.Add (roomUser.ProfileId);
                }
            }
        }


        // User actions.
        private void OnAcceptRequest (string requestId)
        {
            // A tap while another call is pending returns here with no effect and no feedback.
            if (requestInProgress) { return; }
            requestInProgress = true;
            // The branch uses the mode at tap time. The callback closes over requestId, so the row
            // removed is the one that was tapped.
            if (requestType == TYPE_FRIEND_REQUESTS) 
            {
                FIZZSDKWrapper.AcceptFriendRequest (requestId, (req, err) => {
                    if (err == null) {
                        // The row is removed locally only on success. On an error the list is not
                        // changed, and the flag below is still cleared so the user can retry.
                        receivedRequetsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
            else if (requestType == TYPE_ROOM_REQUESTS) 
            {
                FIZZSDKWrapper.AcceptJoinRoomInviteRequest (requestId, (req, err) => {
                    if (err == null) {
                        receivedRequetsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
            else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS) 
            {
                // Single-room accept needs the full request record rather than the user id, so it
                // is looked up first.
                ELVONOPendingJoinRoomRequestInfo pendingRequest = GetPendingJoinRoomRequest (requestId);
                if (pendingRequest != null) 
                {
                    FIZZSDKWrapper.AcceptPendingJoinRoomRequest (pendingRequest, (req, err) => {
                        if (err == null) {
                            receivedRequetsList.Remove (requestId);
                            scrollRect.RefreshContent ();
                        }
                        requestInProgress = false;
                    });
                }
                else
                {
                    // No record means nothing to accept, so the guard is released at once instead
                    // of waiting for a callback that will never come.
                    requestInProgress = false;
                }
            }
        }

        private void OnRejectRequest (string requestId)
        {
            // Same one-at-a-time guard as accept. A reject tap during a pending accept is dropped.
            if (requestInProgress) { return; }
            requestInProgress = true;

            if (requestType == TYPE_FRIEND_REQUESTS) 
            {
                FIZZSDKWrapper.RejectFriendRequest (requestId, (req, err) => {
                    if (err == null) {
                        receivedRequetsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
            else if (requestType == TYPE_ROOM_REQUESTS) 
            {
                FIZZSDKWrapper.RejectJoinRoomInviteRequest (requestId, (req, err) => {
                    if (err == null) {
                        receivedRequetsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
            else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS) 
            {
                // As in accept, the user id from the cell is turned back into the pending-request
                // record the wrapper expects.
                ELVONOPendingJoinRoomRequestInfo pendingRequest = GetPendingJoinRoomRequest (requestId);
                if (pendingRequest != null) 
                {
                    FIZZSDKWrapper.RejectPendingJoinRoomRequest (pendingRequest, (req, err) => {
                        if (err == null) {
                            receivedRequetsList.Remove (requestId);
                            scrollRect.RefreshContent ();
                        }
                        requestInProgress = false;
                    });
                }
                else
                {
                    requestInProgress = false;
                }

            }
        }

        /// <summary>
        /// Cancel acts on the sent list only. In friend mode it withdraws a friend request and in
        /// overall room mode it withdraws a join request, both by the id in the row.
        /// </summary>
        private void OnCancelRequest (string requestId)
        {
            if (requestInProgress) { return; }
            requestInProgress = true;

            if (requestType == TYPE_FRIEND_REQUESTS) 
            {
                FIZZSDKWrapper.CancelFriendRequest (requestId, (req, err) => {
                    if (err == null) {
                        sentRequestsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
            else if (requestType == TYPE_ROOM_REQUESTS) 
            {
                FIZZSDKWrapper.CancelJoinRoomRequest (requestId, (req, err) => {
                    if (err == null) {
                        sentRequestsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
            else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS) 
            {
                // In single-room mode this withdraws the invitation for that user in roomId. The
                // callback has an extra action argument, which is not used here.
                FIZZSDKWrapper.CancelRoomInviteRequest (requestId, roomId, (req, act, err) => {
                    if (err == null) {
                        sentRequestsList.Remove (requestId);
                        scrollRect.RefreshContent ();
                    }
                    requestInProgress = false;
                });
            }
        }

        //-------------------------------------------------------
        // Event handling methods.
        //-------------------------------------------------------
        #region Event handling methods
        void OnRelationshipsAvailable()
        {
            // Only friend mode reacts. A full reload without a scroll reset picks up the first
            // available relationship data.
            if (requestType == TYPE_FRIEND_REQUESTS) 
            {
                // Initial friend requests are available.
                LoadUI();
            }
        }

        /// <summary>
        /// Applies incremental relationship deltas to the friend lists instead of reloading them.
        /// It is ignored outside friend mode.
        /// </summary>
        void OnRelationshipsChanged(List<ELVONORelationshipListChange> changeSet)
        {
            if (requestType == TYPE_FRIEND_REQUESTS) 
            {
                foreach (var listChange in changeSet)
                {
                    if (listChange.ListId == ELVONO.ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests) {
                        foreach (var addedUser in listChange.AddedUsers)
                        {
                            // Adds skip ids already present, and Remove on an absent id is a
                            // no-op, so replayed or overlapping change sets cannot duplicate rows.
                            if (receivedRequetsList.Contains (addedUser)) 
                            {
                                continue;
                            }
                            receivedRequetsList.Add (addedUser);
                        }
                        foreach (var removedUser in listChange.RemovedUsers)
                        {
                            receivedRequetsList.Remove (removedUser);
                        }
                    } else if (listChange.ListId == ELVONO.ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeSentFriendRequests) {
                        foreach (var addedUser in listChange.AddedUsers)
                        {
                            if (sentRequestsList.Contains (addedUser)) 
                            {
                                continue;
                            }
                            sentRequestsList.Add (addedUser);
                        }
                        foreach (var removedUser in listChange.RemovedUsers)
                        {
                            sentRequestsList.Remove (removedUser);
                        }
                    } else if (listChange.ListId == ELVONO.ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeRejectedByOthers) {
                        // When someone rejects this user's friend request, it disappears from the
                        // sent section. A toast built from the localized format and the rejecter's
                        // nick is shown only if both the profile and the toast view exist.
                        foreach (var addedUser in listChange.AddedUsers)
                        {
                            sentRequestsList.Remove (addedUser);
                            var userProfile = FIZZSDKWrapper.GetProfile (addedUser);
                            if (userProfile != null && FIZZUISDK.Instance.ToastView != null) {
                                FIZZUISDK.Instance.ToastView.Show (string.Format(Registry.localization.GetText("RelationShipChange_RejectedByOthers"), userProfile.Nick));
                            }
                        }
                    }

                }
                // One refresh after all changes in the set, not one per change.
                scrollRect.RefreshContent ();
            }
        }

        void OnRoomInviteReceived(ELVONORoom room)
        {
            // Only overall room mode tracks invitations by room id. An invite already listed does
            // not trigger a refresh.
            if (requestType == TYPE_ROOM_REQUESTS && !receivedRequetsList.Contains (room.RoomId)) 
            {
                receivedRequetsList.Add (room.RoomId);
                scrollRect.RefreshContent ();
            }
        }

        void OnJoinRequestUpdated(ELVONORoom room)
        {
            if (requestType == TYPE_ROOM_REQUESTS) 
            {
                bool refreshUi = false;
                // The room id is removed from the received list first, and from the sent list only
                // if it was not there, so at most one row is dropped.
                refreshUi = receivedRequetsList.Remove (room.RoomId);
                if (!refreshUi) 
                {
                    refreshUi = sentRequestsList.Remove (room.RoomId);
                }
                if (refreshUi) 
                {
                    scrollRect.RefreshContent ();
                }
                else 
                {
                    // Rooms this view did not list produce neither a refresh nor a toast.
                    return;
                }

                // The toast text depends on the room's new user status. Only an admin cancel and a
                // rejection are announced; other statuses just remove the row silently.
                if (room.UserStatus == ELVONO.ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusAdminCanceledJoinRequest) 
                {
                    if (FIZZUISDK.Instance.ToastView != null) 
                    {
                        FIZZUISDK.Instance.ToastView.Show (Registry.localization.GetText ("JoinRequest_AdminCanceledJoinRequest"));
                    }
                }
                else if (room.UserStatus == ELVONO.ELVONOEnum.ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected) 
                {
                    if (FIZZUISDK.Instance.ToastView != null) 
                    {
                        FIZZUISDK.Instance.ToastView.Show (Registry.localization.GetText ("JoinRequest_JoinRequestRejected"));
                    }
                }
            }
        }

        void OnRoomDeleted(ELVONORoom room)
        {
            if (requestType == TYPE_ROOM_REQUESTS) 
            {
                bool res = false;
                // Same removal order as join-request updates, but the scroll view is refreshed
                // even when the deleted room was not listed.
                res = receivedRequetsList.Remove (room.RoomId);
                if (!res) 
                {
                    res = sentRequestsList.Remove (room.RoomId);
                }
                scrollRect.RefreshContent ();
            }
        }

        void OnPendingJoinRoomRequestsUpdated(List<ELVONOPendingJoinRoomRequestInfo> requests)
        {
            if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS) 
            {
                // The request list passed in is not used. Both single-room sections are rebuilt
                // from the wrapper, the sent side included.
                LoadPendingSpecificRoomRequests ();
                scrollRect.RefreshContent ();
            }
        }

        void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction cancelRoomInviteAction, ELVONORoom room)
        {
            // Only an invite cancelled for the room this view shows removes that invited user's
            // row.
            if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS && cancelRoomInviteAction.RoomId == roomId) 
            {
                sentRequestsList.Remove (cancelRoomInviteAction.InviteUserId);
                scrollRect.RefreshContent ();
            }
        }

        void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
        {
            // A user who turned down this room's invitation leaves the sent section.
            if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS && action.RoomId == roomId) 
            {
                sentRequestsList.Remove (action.UserId);
                scrollRect.RefreshContent ();
            }
        }


        void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
        {
            if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS && action.RoomId == roomId) 
            {
                foreach (var user in action.AddedUsers) 
                {
                    // Users who joined the shown room are no longer pending invites. Ids that were
                    // never listed are ignored by Remove.
                    sentRequestsList.Remove (user.UserId);
                }
                scrollRect.RefreshContent ();
            }
        }
        #endregion  // Event handling methods

        //-------------------------------------------------------
        // Code for lazy loading of scroll items
        //-------------------------------------------------------
        GameObject ICustomScrollRectDataSource.GetListItem(int index, int itemType, GameObject obj)
        {
            // A null obj means the scroll view has no recycled object to reuse, so a cell is
            // cloned from the prefab that matches the row type. A reused obj skips this step and
            // is only re-bound below.
            if (obj == null)
            {
                // Create a new list item.
                if (itemType == (int) ScrollItemTypes.TITLE_1 || itemType == (int) ScrollItemTypes.TITLE_2)
                {
                    // For the header.
                    obj = GameObject.Instantiate (requestHeaderCell.gameObject);
                }
                else if (itemType == (int) ScrollItemTypes.RECEIVED_CELL)
                {
                    // For a request received cell.
                    obj = GameObject.Instantiate (requestReceivedCell.gameObject);
                }
                else if (itemType == (int) ScrollItemTypes.SENT_CELL)
                {
                    // For a request sent cell.
                    obj = GameObject.Instantiate (requestSentCell.gameObject);
                }
            }

            //-------------------------------------------------------
            // Set item data
            //-------------------------------------------------------
            if (itemType == (int) ScrollItemTypes.TITLE_1)
            {
                // The first header titles the received section, with a localized key chosen by
                // mode.
                var view = obj.GetComponent<UIRequestHeader> ();
                if (requestType == TYPE_FRIEND_REQUESTS) 
                {
                    view.TitleLabel.text = Registry.localization.GetText ("Friends_TitleRequestReceived");
                }
                else if (requestType == TYPE_ROOM_REQUESTS) 
                {
                    view.TitleLabel.text = Registry.localization.GetText ("Group_InvitationsReceived");
                }
                else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS) 
                {
                    view.TitleLabel.text = Registry.localization.GetText ("Group_JoinRequests");
                }
                // The count label is left empty rather than showing 0 when the section has no
                // rows.
                view.CountLabel.text = receivedRequetsList.Count > 0 ? receivedRequetsList.Count.ToString() : string.Empty;
            }
            else if (itemType == (int) ScrollItemTypes.TITLE_2)
            {
                // The second header titles the sent section. Its localized key also depends on the
                // mode.
                var view = obj.GetComponent<UIRequestHeader> ();
                if (requestType == TYPE_FRIEND_REQUESTS) 
                {
                    view.TitleLabel.text = Registry.localization.GetText ("Friends_TitleRequestSent");
                }
                else if (requestType == TYPE_ROOM_REQUESTS) 
                {
                    view.TitleLabel.text = Registry.localization.GetText ("Group_JoinRequests");
                }
                else if (requestType == TYPE_SPECIFIC_ROOM_REQUESTS) 
                {
                    view.TitleLabel.text = Registry.localization.GetText ("Group_InvitationsSent");
                }
                view.CountLabel.text = sentRequestsList.Count > 0 ? sentRequestsList.Count.ToString() : string.Empty;
            }
            else if (itemType == (int) ScrollItemTypes.RECEIVED_CELL)
            {
                var view = obj.GetComponent<UIRequestReceivedCell> ();
                // Received rows start at index 1 because index 0 is the first header, so index 1
                // shows the list's first entry.
                view.SetPendingRequest (receivedRequetsList[index - 1], requestType);
                // The handlers are set on every bind because recycled cells may have been bound
                // under an earlier mode or row.
                view.OnAcceptRequestAction = OnAcceptRequest;
                view.OnRejectRequestAction = OnRejectRequest;

            }
            else if (itemType == (int) ScrollItemTypes.SENT_CELL)
            {
                var view = obj.GetComponent<UIRequestSentCell> ();
                // Sent rows come after the received rows and both headers. With 2 received rows,
                // sent rows start at index 4, so index 5 maps to 5 - 2 - 2 = 1, the second sent
                // id.
                view.SetPendingRequest (sentRequestsList[index - receivedRequetsList.Count - 2], requestType);
                // Sent cells only offer cancel, which acts on the sent list of the current mode.
                view.OnCancelRequestAction = OnCancelRequest;
            }
            return obj;
        }

        int ICustomScrollRectDataSource.GetItemCount()
        {
            // The two headers are always counted, so an empty mode still shows two header rows.
            // For example, 2 received and 3 sent give 7 rows.
            return sentRequestsList.Count + receivedRequetsList.Count  + 2;
        }

        int ICustomScrollRectDataSource.GetItemType(int index)
        {
            // Row layout: index 0 is the first header, 1 through R are received rows, R + 1 is the
            // second header, then sent rows up to R + S + 1. With R = 2 and S = 3, index 3 is the
            // second header and indices 4 to 6 are sent rows.
            if (index == 0) 
            {
                return (int) ScrollItemTypes.TITLE_1;
            }
            else if (index == receivedRequetsList.Count + 1) 
            {
                return (int) ScrollItemTypes.TITLE_2;
            }
            else if (index > 0 && index < receivedRequetsList.Count + 1) 
            {
                return (int) ScrollItemTypes.RECEIVED_CELL;
            }
            else if (index > receivedRequetsList.Count + 1 && index < receivedRequetsList.Count + sentRequestsList.Count + 2)
            {
                return (int) ScrollItemTypes.SENT_CELL;
            }
            // Indices outside the rows counted by GetItemCount get the NONE type, which
            // GetListItem neither creates nor binds.
            return ((int) ScrollItemTypes.NONE);
        }
    }
}
