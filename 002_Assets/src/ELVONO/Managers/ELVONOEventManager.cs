/*
 * Hands the models built from the native notifications to the ELVONOEvents subscribers. Actions
 * that change a room are passed on together with the room as the native side holds it after the
 * change, looked up by the action's room id.
 */
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.Requests;

namespace ELVONO.Managers
{
    internal static class ELVONOEventManager
    {
        #region Connection, room and search notifications

        /// <summary>
        /// The connection events carry no data and are passed on unchanged.
        /// </summary>
        public static void OnElvonoConnected()
        {
            ELVONOEvents.OnElvonoConnected();
        }

        public static void OnElvonoDisconnected()
        {
            ELVONOEvents.OnElvonoDisconnected();
        }

        /// <summary>
        /// The three service events pass on the same kind of status model.
        /// </summary>
        public static void OnServiceActive(ELVONOStatus status)
        {
            ELVONOEvents.OnServiceActive(status);
        }

        public static void OnServiceSuspensionImminent(ELVONOStatus status)
        {
            ELVONOEvents.OnServiceSuspensionImminent(status);
        }

        public static void OnServiceSuspended(ELVONOStatus status)
        {
            ELVONOEvents.OnServiceSuspended(status);
        }

        public static void OnRelationshipsAvailable()
        {
            ELVONOEvents.OnRelationshipsAvailable();
        }

        /// <summary>
        /// The list holds the changes to the relationship lists, each with the users added and
        /// removed.
        /// </summary>
        public static void OnRelationshipsChanged(List<ELVONORelationshipListChange> listChange)
        {
            ELVONOEvents.OnRelationshipsChanged(listChange);
        }

        public static void OnChatMessageAction(IFIZZChatMessageAction action)
        {
            ELVONOEvents.OnChatMessageAction(action);
        }

        public static void OnCustomAction(IFIZZCustomAction action)
        {
            ELVONOEvents.OnCustomAction(action);
        }

        public static void OnStickerAction(IFIZZStickerAction action)
        {
            ELVONOEvents.OnStickerAction(action);
        }

        /// <summary>
        /// Translated messages arrive together as one list, not one event per message.
        /// </summary>
        public static void OnTranslateChatMessageActions(List<IFIZZChatMessageAction> actions)
        {
            ELVONOEvents.OnTranslateChatMessageActions(actions);
        }

        /// <summary>
        /// The room events pass on the room they were given as it is; only the room history and
        /// action handlers look the room up again.
        /// </summary>
        public static void OnRoomJoined(ELVONORoom room)
        {
            ELVONOEvents.OnRoomJoined(room);
        }

        public static void OnRoomCreated(ELVONORoom room)
        {
            ELVONOEvents.OnRoomCreated(room);
        }

        public static void OnMemberListUpdated(ELVONORoom room)
        {
            ELVONOEvents.OnMemberListUpdated(room);
        }

        public static void OnUnreadStatusUpdated(ELVONORoom room)
        {
            ELVONOEvents.OnUnreadStatusUpdated(room);
        }

        public static void OnRoomActive(ELVONORoom room)
        {
            ELVONOEvents.OnRoomActive(room);
        }

        public static void OnRoomInviteReceived(ELVONORoom room)
        {
            ELVONOEvents.OnRoomInviteReceived(room);
        }

        public static void OnRoomDeleted(ELVONORoom room)
        {
            ELVONOEvents.OnRoomDeleted(room);
        }

        public static void OnRoomLeft(ELVONORoom room)
        {
            ELVONOEvents.OnRoomLeft(room);
        }

        /// <summary>
        /// Each item in the list describes one pending join request.
        /// </summary>
        public static void OnPendingJoinRoomRequestsUpdated(List<ELVONOPendingJoinRoomRequestInfo> requestInfoList)
        {
            ELVONOEvents.OnPendingJoinRoomRequestsUpdated(requestInfoList);
        }

        public static void OnJoinRequestUpdated(ELVONORoom room)
        {
            ELVONOEvents.OnJoinRequestUpdated(room);
        }

        public static void OnSearchUserResult(ELVONOUserSearchResult result, IFIZZSearchRequest request)
        {
            // The search request goes along with its result, so a subscriber can match the answer
            // to what it asked for.
            ELVONOEvents.OnSearchUserResult(result, request);
        }

        public static void OnSearchRoomResult(ELVONORoomSearchResult result, IFIZZSearchRequest request)
        {
            ELVONOEvents.OnSearchRoomResult(result, request);
        }

        /// <summary>
        /// The room may be null when the native side no longer holds it.
        /// </summary>
        public static void OnRoomHistoryUpdate(string roomId)
        {
            // The room is looked up when the notification is handled, by its id only.
            ELVONOEvents.OnRoomHistoryUpdate(roomId, GetRoom(roomId));
        }

        #endregion

        #region Room actions

        public static void OnKickUserAction(IFIZZKickUserAction action)
        {
            // The action must not be null, because its RoomId is read before anything is
            // forwarded. The room passed on is looked up after the change, not carried by the
            // action.
            ELVONOEvents.OnKickUserAction(action, GetRoom(action.RoomId));
        }

        public static void OnAppKickedUserAction(IFIZZAppKickedUserAction action)
        {
            // Kicks made by the app have their own event, apart from kicks made by a user.
            ELVONOEvents.OnAppKickedUserAction(action, GetRoom(action.RoomId));
        }

        public static void OnJoinRoomAction(IFIZZJoinRoomAction action)
        {
            ELVONOEvents.OnJoinRoomAction(action, GetRoom(action.RoomId));
        }

        public static void OnJoinRoomRequestAction(IFIZZJoinRequestAction action)
        {
            // Join requests go to a separate event from joins, each with the room looked up by id.
            ELVONOEvents.OnJoinRoomRequestAction(action, GetRoom(action.RoomId));
        }

        public static void OnLeaveRoomAction(IFIZZLeaveRoomAction action)
        {
            ELVONOEvents.OnLeaveRoomAction(action, GetRoom(action.RoomId));
        }

        public static void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action)
        {
            ELVONOEvents.OnAppRemovedUserAction(action, GetRoom(action.RoomId));
        }

        public static void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action)
        {
            // Name, password, settings, limit and avatar changes share one action type; which of
            // these five methods is called decides the event that fires.
            ELVONOEvents.OnUpdateRoomNameAction(action, GetRoom(action.RoomId));
        }

        public static void OnUpdateRoomPasswordAction(IFIZZRoomSettingsAction action)
        {
            ELVONOEvents.OnUpdateRoomPasswordAction(action, GetRoom(action.RoomId));
        }

        public static void OnUpdateRoomSettingsAction(IFIZZRoomSettingsAction action)
        {
            ELVONOEvents.OnUpdateRoomSettingsAction(action, GetRoom(action.RoomId));
        }

        public static void OnUpdateRoomLimitAction(IFIZZRoomSettingsAction action)
        {
            ELVONOEvents.OnUpdateRoomLimitAction(action, GetRoom(action.RoomId));
        }

        public static void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action)
        {
            ELVONOEvents.OnUpdateRoomAvatarAction(action, GetRoom(action.RoomId));
        }

        public static void OnRoomInviteAction(IFIZZRoomInviteAction action)
        {
            ELVONOEvents.OnRoomInviteAction(action, GetRoom(action.RoomId));
        }

        /// <summary>
        /// Cancelled invites, admin rejections, user cancellations and rejected invites each fire
        /// their own event with the looked-up room.
        /// </summary>
        public static void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action)
        {
            ELVONOEvents.OnCancelRoomInviteAction(action, GetRoom(action.RoomId));
        }

        public static void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action)
        {
            ELVONOEvents.OnAdminRejectedRequestAction(action, GetRoom(action.RoomId));
        }

        public static void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action)
        {
            ELVONOEvents.OnUserCanceledRequestAction(action, GetRoom(action.RoomId));
        }

        public static void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action)
        {
            ELVONOEvents.OnUserRejectedInviteAction(action, GetRoom(action.RoomId));
        }

        #endregion

        private static ELVONORoom GetRoom(string roomId)
        {
            // A null or empty id gives a null room without asking the bridge.
            if (string.IsNullOrEmpty(roomId))
            {
                return null;
            }
            // The bridge gives the room it holds now, after the change, and may give null.
            return ELVONOBridgeManager.GetRoom(roomId);
        }
    }
}
