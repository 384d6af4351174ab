// Stand-in for the chat SDK's native side: the actions users send into rooms (messages, stickers,
// custom data, kicks, invites, room settings) (see ELVONOUnityBridge.cs).
using System;
using ELVONO.ELVONOEnum;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.elvono.sdk.engine.unity.bridge
{
    public partial class ELVONOUnityBridge
    {
        #region Action plumbing

        /// <summary>
        /// An action not yet sent: pending, without a server id.
        /// </summary>
        private JObject NewAction(ChatRoom room, ELVONOActionType type, ChatUser user)
        {
            JObject action = new JObject();
            action["actionType"] = (int)type;
            action["roomId"] = room.Id;
            action["userId"] = user.Id;
            action["elvonoUserId"] = user.Id;
            action["nick"] = user.Nick;
            action["unixTimeStamp"] = Now();
            action["deliveryState"] = (int)ELVONOActionState.ActionStatePending;
            return action;
        }

        private JObject ActionRequest(JObject action)
        {
            JObject request = new JObject();
            request["model"] = action;
            NewRequest(request);
            action["clientActionId"] = (string)request["objectId"];
            action["objectId"] = (string)request["objectId"];
            return request;
        }

        /// <summary>
        /// Gives the action its server id and puts it into the room's history.
        /// </summary>
        private void Publish(ChatRoom room, JObject action)
        {
            string actionId = NewId("action");
            action["actionId"] = actionId;
            action["objectId"] = actionId;
            action["unixTimeStamp"] = Now();
            action["deliveryState"] = (int)ELVONOActionState.ActionStatePublished;
            room.Actions.Add(action);
        }

        /// <summary>
        /// The room of an action request, when the local user may act in it; otherwise answers the
        /// ack with the error and gives null.
        /// </summary>
        private ChatRoom ActionRoom(JObject request, AndroidJavaProxy ack, bool needsModerator)
        {
            JObject action = request != null ? (JObject)request["model"] : null;
            ChatRoom room = action != null ? Room((string)action["roomId"]) : null;
            if (room == null || room.IsDeleted)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomNotFound);
                return null;
            }
            if (MyStatus(room) != ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomUserDoesNotExist);
                return null;
            }
            if (needsModerator && !IsModerator(room))
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodePermissionDenied);
                return null;
            }
            return room;
        }

        private JObject NewActionRequest(string roomId, ELVONOActionType type)
        {
            ChatRoom room = Room(roomId);
            JObject action;
            if (room != null && m_me != null)
            {
                action = NewAction(room, type, m_me);
            }
            else
            {
                action = new JObject();
                action["actionType"] = (int)type;
                action["roomId"] = roomId;
            }
            return ActionRequest(action);
        }

        /// <summary>
        /// Publishes the request's action, answers the ack and tells the room action listeners.
        /// </summary>
        private void SendAction(JObject request, ChatRoom room, AndroidJavaProxy ack, string listenerMethod)
        {
            JObject action = (JObject)request["model"];
            Publish(room, action);
            Ack(ack, Json(request), null);
            Notify(m_roomActionListeners, listenerMethod, Json(action));
        }

        #endregion

        #region Messages

        public string createChatMessageSendRequest(string messageBase64, string roomId)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionChatMessage);
            JObject action = (JObject)request["model"];
            action["message"] = FromBase64(messageBase64);
            action["translationState"] = (int)ELVONOChatMessageTranslationState.ChatMessageTranslationStateNotTranslated;
            return ToBase64(Json(request));
        }

        public void processChatMessageSendRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, false);
            if (room != null)
            {
                SendAction(request, room, ack, "onChatMessageAction");
                NotifyRoom("onUnreadStatusUpdated", room);
            }
        }

        public string createStickerSendRequest(string stickerId, string roomId)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionSticker);
            ((JObject)request["model"])["stickerId"] = stickerId;
            return Json(request);
        }

        public void processStickerSendRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, false);
            if (room != null)
            {
                SendAction(request, room, ack, "onStickerAction");
            }
        }

        public string createCustomActionSendRequest(string dataBase64, string roomId)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionCustom);
            ((JObject)request["model"])["data"] = FromBase64(dataBase64);
            return ToBase64(Json(request));
        }

        public void processCustomActionSendRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, false);
            if (room != null)
            {
                SendAction(request, room, ack, "onCustomAction");
            }
        }

        /// <summary>
        /// There is no translation service behind this stand-in.
        /// </summary>
        public bool isChatMessageTranslatable(string actionObjectId) { return false; }

        public string createTranslateMessageRequest(string actionObjectId)
        {
            JObject original = FindAction(actionObjectId);
            return Json(ActionRequest(original != null ? (JObject)original.DeepClone() : new JObject()));
        }

        public void processTranslateMessageRequest(string requestId, AndroidJavaProxy ack)
        {
            AckError(ack, Request(requestId), ELVONOErrorCode.ErrorCodeTranslationDisabled);
        }

        private JObject FindAction(string actionId)
        {
            foreach (ChatRoom room in m_rooms.Values)
            {
                foreach (JObject action in room.Actions)
                {
                    if ((string)action["objectId"] == actionId)
                    {
                        return action;
                    }
                }
            }
            return null;
        }

        #endregion

        #region Members

        public string createKickUserRequest(string userId, string roomId)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionKickUser);
            ChatUser user = User(userId);
            JObject action = (JObject)request["model"];
            action["kickedUserId"] = userId;
            action["kickedUserNick"] = user != null ? user.Nick : null;
            return Json(request);
        }

        public void processKickUserRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, true);
            if (room == null)
            {
                return;
            }
            string userId = (string)request["model"]["kickedUserId"];
            RoomMember member = Member(room, userId);
            if (member == null || member.Status != ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomUserDoesNotExist);
                return;
            }
            if (userId == room.OwnerId)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomOwnerCantBeModified);
                return;
            }
            member.Status = ELVONORoomUserStatus.RoomUserStatusKicked;
            SendAction(request, room, ack, "onKickUserAction");
            NotifyRoom("onMemberListUpdated", room);
        }

        public string createSendRoomInviteRequest(string userId, string roomId)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionRoomInvite);
            ChatUser user = User(userId);
            JObject action = (JObject)request["model"];
            action["invitedUserId"] = userId;
            action["invitedUserNick"] = user != null ? user.Nick : null;
            return Json(request);
        }

        public void processSendRoomInviteRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, false);
            if (room == null)
            {
                return;
            }
            ChatUser user = User((string)request["model"]["invitedUserId"]);
            if (user == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeElvonoUserNotFound);
                return;
            }
            RoomMember member = Member(room, user.Id);
            if (member != null && member.Status == ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomUserAlreadyAdded);
                return;
            }
            if (member != null && member.Status == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent && IsModerator(room))
            {
                Join(room, user, ELVONORoomJoinMethod.RoomJoinMethodAdminAcceptedInvite);
                Ack(ack, Json(request), null);
                return;
            }
            member = SetStatus(room, user.Id, ELVONORoomUserStatus.RoomUserStatusInvited);
            member.InvitedBy = m_me.Id;
            SendAction(request, room, ack, "onRoomInviteAction");
            NotifyRoom("onMemberListUpdated", room);
        }

        public string createCancelRoomInviteRequest(string userId, string roomId)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionCancelRoomInvite);
            ChatUser user = User(userId);
            JObject action = (JObject)request["model"];
            action["inviteUserId"] = userId;
            action["inviteUserNick"] = user != null ? user.Nick : null;
            return Json(request);
        }

        public void processCancelRoomInviteRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, false);
            if (room == null)
            {
                return;
            }
            string userId = (string)request["model"]["inviteUserId"];
            RoomMember member = Member(room, userId);
            if (member == null || member.Status != ELVONORoomUserStatus.RoomUserStatusInvited)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorJoinRoomStatusAlreadyChanged);
                return;
            }
            room.Members.Remove(userId);
            SendAction(request, room, ack, "onCancelRoomInviteAction");
            NotifyRoom("onMemberListUpdated", room);
        }

        #endregion

        #region Room settings

        public string createUpdateRoomNameRequest(string nameBase64, string roomId)
        {
            JObject request = RoomSettingsRequest(roomId, RoomSettingName);
            ((JObject)request["model"])["name"] = FromBase64(nameBase64);
            return Json(request);
        }

        public string createUpdateRoomPrivacySettingsRequest(int roomSettings, string roomId)
        {
            JObject request = RoomSettingsRequest(roomId, RoomSettingPrivacy);
            ((JObject)request["model"])["roomSettings"] = roomSettings;
            return Json(request);
        }

        public string createUpdateRoomPasswordRequest(string password, int roomSettings, string roomId)
        {
            JObject request = RoomSettingsRequest(roomId, RoomSettingPassword | RoomSettingPrivacy);
            JObject action = (JObject)request["model"];
            action["roomSettings"] = roomSettings;
            action["passwordUpdated"] = true;
            request["password"] = password;
            return Json(request);
        }

        public string createUpdateRoomUserLimitRequest(int userLimit, string roomId)
        {
            JObject request = RoomSettingsRequest(roomId, RoomSettingUserLimit);
            ((JObject)request["model"])["userLimit"] = userLimit.ToString();
            return Json(request);
        }

        /// <summary>
        /// There is no avatar catalogue, so no avatar id names a picture.
        /// </summary>
        public string createUpdateRoomAvatarRequest(string avatarId, string roomId)
        {
            JObject request = RoomSettingsRequest(roomId, RoomSettingAvatar);
            request["avatarId"] = avatarId;
            return Json(request);
        }

        private JObject RoomSettingsRequest(string roomId, int properties)
        {
            JObject request = NewActionRequest(roomId, ELVONOActionType.ActionRoomSettings);
            JObject action = (JObject)request["model"];
            ChatRoom room = Room(roomId);
            if (room != null)
            {
                action["name"] = room.Name;
                action["roomSettings"] = (int)room.Settings;
                action["userLimit"] = room.UserLimit.ToString();
            }
            action["passwordUpdated"] = false;
            action["updatedProperties"] = properties;
            return request;
        }

        public void processUpdateRoomSettingsRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = ActionRoom(request, ack, true);
            if (room == null)
            {
                return;
            }
            JObject action = (JObject)request["model"];
            int properties = (int)action["updatedProperties"];
            if ((properties & RoomSettingAvatar) != 0)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomAvatarInvalid);
                return;
            }
            if ((properties & RoomSettingUserLimit) != 0)
            {
                int userLimit;
                if (!int.TryParse((string)action["userLimit"], out userLimit) || userLimit < JoinedCount(room) || userLimit > RoomUserLimit)
                {
                    AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomMaxUserLimit);
                    return;
                }
                room.UserLimit = userLimit;
            }
            if ((properties & RoomSettingName) != 0)
            {
                room.Name = (string)action["name"] ?? string.Empty;
            }
            if ((properties & RoomSettingPrivacy) != 0)
            {
                room.Settings = (ELVONORoomPrivacySetting)(int)action["roomSettings"];
            }
            if ((properties & RoomSettingPassword) != 0)
            {
                room.Password = (string)request["password"];
            }

            string listenerMethod = "onUpdateRoomSettingsAction";
            if ((properties & RoomSettingPassword) != 0)
            {
                listenerMethod = "onUpdateRoomPasswordAction";
            }
            else if (properties == RoomSettingName)
            {
                listenerMethod = "onUpdateRoomNameAction";
            }
            else if (properties == RoomSettingUserLimit)
            {
                listenerMethod = "onUpdateRoomLimitAction";
            }
            SendAction(request, room, ack, listenerMethod);
        }

        #endregion
    }
}
