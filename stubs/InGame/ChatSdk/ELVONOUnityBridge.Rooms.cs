// Stand-in for the chat SDK's native side: rooms, their members and their actions (see
// ELVONOUnityBridge.cs).
using System;
using System.Collections.Generic;
using ELVONO.ELVONOEnum;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.elvono.sdk.engine.unity.bridge
{
    public partial class ELVONOUnityBridge
    {
        /// <summary>
        /// Keeps rooms, their members and their action histories in memory and serves them as JSON
        /// as the local user sees them. Request methods build a request object through NewRequest.
        /// The process methods then look that request up and check the local user's member status,
        /// the room's privacy setting and its user limit. They change member statuses through
        /// SetStatus or Join, publish a room action, acknowledge, and notify the room or
        /// room-action listeners. CachedFrom models the cached history: purge moves it to the end
        /// of the action list and fetchRoomHistory resets it to zero, so getActionList returns only
        /// the actions from that index on.
        /// </summary>
        private const int RoomSettingName = 1;
        private const int RoomSettingPrivacy = 2;
        private const int RoomSettingPassword = 4;
        private const int RoomSettingUserLimit = 8;
        private const int RoomSettingAvatar = 16;

        #region Room views

        private RoomMember Member(ChatRoom room, string userId)
        {
            RoomMember member = null;
            if (room != null && userId != null)
            {
                room.Members.TryGetValue(userId, out member);
            }
            return member;
        }

        private ELVONORoomUserStatus MyStatus(ChatRoom room)
        {
            RoomMember member = m_me != null ? Member(room, m_me.Id) : null;
            return member != null ? member.Status : ELVONORoomUserStatus.RoomUserStatusNotFound;
        }

        private static int JoinedCount(ChatRoom room)
        {
            int count = 0;
            foreach (RoomMember member in room.Members.Values)
            {
                if (member.Status == ELVONORoomUserStatus.RoomUserStatusJoined)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The room as the local user sees it.
        /// </summary>
        private JObject RoomJson(ChatRoom room)
        {
            RoomMember me = m_me != null ? Member(room, m_me.Id) : null;
            JObject json = new JObject();
            json["objectId"] = room.Id;
            json["roomId"] = room.Id;
            json["name"] = room.Name;
            json["ownerId"] = room.OwnerId;
            json["userLimit"] = room.UserLimit;
            json["isDeleted"] = room.IsDeleted;
            json["isEnabled"] = !room.IsDeleted;
            json["userRole"] = (int)(me != null ? me.Role : ELVONORoomUserRole.RoleRoomMember);
            json["type"] = (int)room.Type;
            json["userStatus"] = (int)(me != null ? me.Status : ELVONORoomUserStatus.RoomUserStatusNotFound);
            json["roomSettings"] = (int)room.Settings;
            ChatUser invitedBy = me != null ? User(me.InvitedBy) : null;
            if (invitedBy != null)
            {
                JObject inviter = new JObject();
                inviter["objectId"] = invitedBy.Id;
                inviter["userId"] = invitedBy.Id;
                inviter["nick"] = invitedBy.Nick;
                json["invitedBy"] = inviter;
            }
            return json;
        }

        private void NotifyRoom(string method, ChatRoom room)
        {
            Notify(m_roomListeners, method, Json(RoomJson(room)));
        }

        public string getRooms()
        {
            JArray rooms = new JArray();
            foreach (ChatRoom room in m_rooms.Values)
            {
                if (MyStatus(room) != ELVONORoomUserStatus.RoomUserStatusNotFound)
                {
                    rooms.Add(RoomJson(room));
                }
            }
            return Json(rooms);
        }

        public string getRooms(int type)
        {
            JArray rooms = new JArray();
            foreach (ChatRoom room in m_rooms.Values)
            {
                if ((int)room.Type == type && MyStatus(room) != ELVONORoomUserStatus.RoomUserStatusNotFound)
                {
                    rooms.Add(RoomJson(room));
                }
            }
            return Json(rooms);
        }

        public string getRoom(string roomId)
        {
            ChatRoom room = Room(roomId);
            return room != null ? Json(RoomJson(room)) : null;
        }

        /// <summary>
        /// The ids of the local user's rooms of the type that pass any of the filters (all of them
        /// without filters).
        /// </summary>
        public string getRoomIds(int type, string filtersJson)
        {
            JArray filters = string.IsNullOrEmpty(filtersJson) ? new JArray() : JArray.Parse(filtersJson);
            JArray ids = new JArray();
            foreach (ChatRoom room in m_rooms.Values)
            {
                if ((int)room.Type != type || MyStatus(room) == ELVONORoomUserStatus.RoomUserStatusNotFound)
                {
                    continue;
                }
                bool passes = filters.Count == 0;
                foreach (JToken filter in filters)
                {
                    passes |= Passes(room, (ELVONORoomFilter)(int)filter);
                }
                if (passes)
                {
                    ids.Add(room.Id);
                }
            }
            return Json(ids);
        }

        private bool Passes(ChatRoom room, ELVONORoomFilter filter)
        {
            ELVONORoomUserStatus status = MyStatus(room);
            switch (filter)
            {
                case ELVONORoomFilter.RoomFilterNone: return true;
                case ELVONORoomFilter.RoomFilterInvited: return status == ELVONORoomUserStatus.RoomUserStatusInvited;
                case ELVONORoomFilter.RoomFilterJoined: return status == ELVONORoomUserStatus.RoomUserStatusJoined;
                case ELVONORoomFilter.RoomFilterKicked: return status == ELVONORoomUserStatus.RoomUserStatusKicked;
                case ELVONORoomFilter.RoomFilterLeft: return status == ELVONORoomUserStatus.RoomUserStatusLeft;
                case ELVONORoomFilter.RoomFilterDeleted: return room.IsDeleted;
                case ELVONORoomFilter.RoomFilterJoinRequestSent: return status == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent;
                case ELVONORoomFilter.RoomFilterJoinRequestRejected: return status == ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected;
                case ELVONORoomFilter.RoomFilterCanceledJoinRequest: return status == ELVONORoomUserStatus.RoomUserStatusCanceledJoinRequest;
                case ELVONORoomFilter.RoomFilterRejectedJoinInvitation: return status == ELVONORoomUserStatus.RoomUserStatusRejectedJoinInvitation;
                case ELVONORoomFilter.RoomFilterAdminCanceledJoinRequest: return status == ELVONORoomUserStatus.RoomUserStatusAdminCanceledJoinRequest;
                case ELVONORoomFilter.RoomFilterOwned: return m_me != null && room.OwnerId == m_me.Id;
                case ELVONORoomFilter.RoomFilterNotOwned: return m_me == null || room.OwnerId != m_me.Id;
                case ELVONORoomFilter.RoomFilterPrivateRoomWithFriends: return room.Type == ELVONORoomType.RoomTypePrivateRoom && IsPartnerFriend(room);
                case ELVONORoomFilter.RoomFilterPrivateRoomWithNonFriends: return room.Type == ELVONORoomType.RoomTypePrivateRoom && !IsPartnerFriend(room);
                default: return false;
            }
        }

        private bool IsPartnerFriend(ChatRoom room)
        {
            string partner = Partner(room);
            return partner != null && InList(m_me, ELVONORelationshipListType.RelationshipListTypeFriends, partner);
        }

        private string Partner(ChatRoom room)
        {
            foreach (string userId in room.Members.Keys)
            {
                if (m_me == null || userId != m_me.Id)
                {
                    return userId;
                }
            }
            return null;
        }

        public string getMemberList(string roomId)
        {
            ChatRoom room = Room(roomId);
            if (room == null)
            {
                return null;
            }
            JArray members = new JArray();
            foreach (KeyValuePair<string, RoomMember> pair in room.Members)
            {
                JObject member = new JObject();
                member["objectId"] = room.Id + ":" + pair.Key;
                member["profileId"] = pair.Key;
                member["userStatus"] = (int)pair.Value.Status;
                member["userRole"] = (int)pair.Value.Role;
                members.Add(member);
            }
            return Json(members);
        }

        public string getActionList(string roomId)
        {
            ChatRoom room = Room(roomId);
            if (room == null)
            {
                return null;
            }
            JArray actions = new JArray();
            for (int i = Math.Min(room.CachedFrom, room.Actions.Count); i < room.Actions.Count; i++)
            {
                actions.Add(room.Actions[i]);
            }
            return Json(actions);
        }

        public string getLatestAction(string roomId)
        {
            ChatRoom room = Room(roomId);
            return room != null && room.Actions.Count > 0 ? Json(room.Actions[room.Actions.Count - 1]) : null;
        }

        public bool isUnreadActionsExist(string roomId)
        {
            ChatRoom room = Room(roomId);
            if (room == null || m_me == null)
            {
                return false;
            }
            foreach (JObject action in room.Actions)
            {
                if ((string)action["userId"] != m_me.Id && !room.ReadActionIds.Contains((string)action["actionId"]))
                {
                    return true;
                }
            }
            return false;
        }

        public void markActionsAsRead(string roomId, string actionIdsJson)
        {
            ChatRoom room = Room(roomId);
            if (room == null || string.IsNullOrEmpty(actionIdsJson))
            {
                return;
            }
            foreach (JToken actionId in JArray.Parse(actionIdsJson))
            {
                room.ReadActionIds.Add((string)actionId);
            }
            NotifyRoom("onUnreadStatusUpdated", room);
        }

        /// <summary>
        /// Puts the room's whole history back into the local cache.
        /// </summary>
        public bool fetchRoomHistory(string roomId)
        {
            ChatRoom room = Room(roomId);
            if (room == null)
            {
                return false;
            }
            room.CachedFrom = 0;
            Notify(m_roomActionListeners, "onRoomHistoryUpdate", roomId);
            return true;
        }

        public void purge(string roomId)
        {
            ChatRoom room = Room(roomId);
            if (room != null)
            {
                room.CachedFrom = room.Actions.Count;
            }
        }

        public string getPrivateChatRoom(string userId)
        {
            ChatRoom room = FindPrivateRoom(userId);
            return room != null ? Json(RoomJson(room)) : null;
        }

        public string getPrivateChatRoomPartnerUserId(string roomObjectId)
        {
            ChatRoom room = Room(roomObjectId);
            return room != null && room.Type == ELVONORoomType.RoomTypePrivateRoom ? Partner(room) : null;
        }

        private ChatRoom FindPrivateRoom(string userId)
        {
            if (m_me == null)
            {
                return null;
            }
            foreach (ChatRoom room in m_rooms.Values)
            {
                if (room.Type == ELVONORoomType.RoomTypePrivateRoom && !room.IsDeleted
                    && room.Members.ContainsKey(m_me.Id) && room.Members.ContainsKey(userId))
                {
                    return room;
                }
            }
            return null;
        }

        #endregion

        #region Room creation, joining and leaving

        public string createChatRoomCreationRequest(string nameBase64, int settings, string memberIdsJson, string password, string avatarId, int userLimit)
        {
            JObject request = new JObject();
            request["name"] = FromBase64(nameBase64);
            request["settings"] = settings;
            request["memberIds"] = string.IsNullOrEmpty(memberIdsJson) ? new JArray() : JArray.Parse(memberIdsJson);
            request["password"] = password;
            request["isPassword"] = !string.IsNullOrEmpty(password);
            request["userLimit"] = userLimit;
            request["roomType"] = (int)ELVONORoomType.RoomTypeUserRoom;
            return ToBase64(Json(NewRequest(request)));
        }

        public string createPrivateChatRoomCreationRequest(string userId)
        {
            JObject request = new JObject();
            request["name"] = string.Empty;
            request["settings"] = (int)ELVONORoomPrivacySetting.RoomPrivacySettingSecret;
            request["memberIds"] = new JArray(userId);
            request["userLimit"] = 2;
            request["roomType"] = (int)ELVONORoomType.RoomTypePrivateRoom;
            return Json(NewRequest(request));
        }

        /// <summary>
        /// A user room takes the listed users in as invited; a private room has both users joined,
        /// and asking for one that exists gives that one.
        /// </summary>
        public void processCreateChatRoomCreationRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            if (request == null || m_me == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeMissingParameter);
                return;
            }
            ELVONORoomType type = (ELVONORoomType)(int)request["roomType"];
            JArray memberIds = (JArray)request["memberIds"];
            if (type == ELVONORoomType.RoomTypePrivateRoom)
            {
                string partnerId = (string)memberIds[0];
                if (User(partnerId) == null)
                {
                    AckError(ack, request, ELVONOErrorCode.ErrorCodeElvonoUserNotFound);
                    return;
                }
                if (partnerId == m_me.Id)
                {
                    AckError(ack, request, ELVONOErrorCode.ErrorCodeSelfChatNotAllowed);
                    return;
                }
                ChatRoom existing = FindPrivateRoom(partnerId);
                if (existing != null)
                {
                    request["roomId"] = existing.Id;
                    Ack(ack, Json(request), null);
                    return;
                }
            }
            int userLimit = (int)request["userLimit"];
            if (userLimit <= 0 || userLimit > RoomUserLimit)
            {
                userLimit = RoomUserLimit;
            }
            ChatRoom room = new ChatRoom();
            room.Id = NewId("room");
            room.Name = (string)request["name"] ?? string.Empty;
            room.Type = type;
            room.Settings = (ELVONORoomPrivacySetting)(int)request["settings"];
            room.Password = (string)request["password"];
            room.OwnerId = m_me.Id;
            room.UserLimit = userLimit;
            m_rooms[room.Id] = room;

            RoomMember owner = new RoomMember();
            owner.Status = ELVONORoomUserStatus.RoomUserStatusJoined;
            owner.Role = type == ELVONORoomType.RoomTypePrivateRoom ? ELVONORoomUserRole.RoleRoomMember : ELVONORoomUserRole.RoleRoomSuperModerator;
            owner.JoinMethod = ELVONORoomJoinMethod.RoomJoinMethodAdminJoinAfterRoomCreate;
            room.Members[m_me.Id] = owner;
            foreach (JToken memberId in memberIds)
            {
                ChatUser user = User((string)memberId);
                if (user == null || user == m_me)
                {
                    continue;
                }
                RoomMember member = new RoomMember();
                member.InvitedBy = m_me.Id;
                if (type == ELVONORoomType.RoomTypePrivateRoom)
                {
                    member.Status = ELVONORoomUserStatus.RoomUserStatusJoined;
                    member.JoinMethod = ELVONORoomJoinMethod.RoomJoinMethodAddedByServer;
                }
                else
                {
                    member.Status = ELVONORoomUserStatus.RoomUserStatusInvited;
                }
                room.Members[user.Id] = member;
            }

            request["roomId"] = room.Id;
            Ack(ack, Json(request), null);
            NotifyRoom("onRoomCreated", room);
        }

        public string createJoinRoomRequest(string roomId)
        {
            return createJoinRoomRequest(roomId, null);
        }

        public string createJoinRoomRequest(string roomId, string password)
        {
            JObject request = new JObject();
            request["roomId"] = roomId;
            request["password"] = password;
            return Json(NewRequest(request));
        }

        /// <summary>
        /// A transient room is made under the asked id when nobody has opened it yet.
        /// </summary>
        public string createJoinTransientRoomRequest(string roomId)
        {
            JObject request = new JObject();
            request["roomId"] = roomId;
            request["transient"] = true;
            return Json(NewRequest(request));
        }

        /// <summary>
        /// Public rooms are joined at once, closed ones get a join request, invite-only ones need
        /// an invite (and the password when they have one).
        /// </summary>
        public void processJoinRoomRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            if (request == null || m_me == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeMissingParameter);
                return;
            }
            string roomId = (string)request["roomId"];
            ChatRoom room = Room(roomId);
            if (room == null && request["transient"] != null && !string.IsNullOrEmpty(roomId))
            {
                room = new ChatRoom();
                room.Id = roomId;
                room.Name = roomId;
                room.Type = ELVONORoomType.RoomTypeTransientRoom;
                room.Settings = ELVONORoomPrivacySetting.RoomPrivacySettingPublic;
                room.UserLimit = RoomUserLimit;
                m_rooms[room.Id] = room;
            }
            if (room == null || room.IsDeleted)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomNotFound);
                return;
            }
            RoomMember me = Member(room, m_me.Id);
            if (me != null && me.Status == ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorRoomAlreadyJoined);
                return;
            }
            if (me != null && me.Status == ELVONORoomUserStatus.RoomUserStatusKicked)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorKickedFromRoom);
                return;
            }
            if (JoinedCount(room) >= room.UserLimit)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomMaxUserLimit);
                return;
            }
            bool isInvited = me != null && me.Status == ELVONORoomUserStatus.RoomUserStatusInvited;
            switch (room.Settings)
            {
                case ELVONORoomPrivacySetting.RoomPrivacySettingPublic:
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateClosed:
                    if (!isInvited)
                    {
                        if (me != null && me.Status == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
                        {
                            AckError(ack, request, ELVONOErrorCode.ErrorCodeUserHasRequestedToJoinRoom);
                            return;
                        }
                        SetStatus(room, m_me.Id, ELVONORoomUserStatus.RoomUserStatusJoinRequestSent);
                        Ack(ack, Json(request), null);
                        NotifyRoom("onJoinRequestUpdated", room);
                        return;
                    }
                    break;
                case ELVONORoomPrivacySetting.RoomPrivacySettingPrivateInviteOnlyPassword:
                    if (!isInvited && (string)request["password"] != room.Password)
                    {
                        AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomJoinInvalidPassword);
                        return;
                    }
                    break;
                default:
                    if (!isInvited)
                    {
                        AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomJoinInviteRequired);
                        return;
                    }
                    break;
            }
            Join(room, m_me, isInvited ? ELVONORoomJoinMethod.RoomJoinMethodAcceptedInvite : ELVONORoomJoinMethod.RoomJoinMethodJoinedDirectly);
            Ack(ack, Json(request), null);
        }

        private RoomMember SetStatus(ChatRoom room, string userId, ELVONORoomUserStatus status)
        {
            RoomMember member = Member(room, userId);
            if (member == null)
            {
                member = new RoomMember();
                room.Members[userId] = member;
            }
            member.Status = status;
            return member;
        }

        private void Join(ChatRoom room, ChatUser user, ELVONORoomJoinMethod joinMethod)
        {
            RoomMember member = SetStatus(room, user.Id, ELVONORoomUserStatus.RoomUserStatusJoined);
            member.JoinMethod = joinMethod;
            JObject added = new JObject();
            added["objectId"] = room.Id + ":" + user.Id;
            added["userId"] = user.Id;
            added["userNick"] = user.Nick;
            added["joinMethod"] = (int)joinMethod;
            JObject action = NewAction(room, ELVONOActionType.ActionJoinRoomServerGenerated, user);
            action["addedUsers"] = new JArray(added);
            Publish(room, action);
            if (user == m_me)
            {
                NotifyRoom("onRoomJoined", room);
            }
            Notify(m_roomActionListeners, "onJoinRoomAction", Json(action));
            NotifyRoom("onMemberListUpdated", room);
        }

        public string createLeaveRoomRequest(string roomId)
        {
            JObject request = new JObject();
            request["roomId"] = roomId;
            return Json(NewRequest(request));
        }

        public void processLeaveRoomRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ELVONOErrorCode error = Leave(request != null ? Room((string)request["roomId"]) : null);
            if (error != ELVONOErrorCode.ErrorCodeNone)
            {
                AckError(ack, request, error);
                return;
            }
            Ack(ack, Json(request), null);
        }

        public string createLeaveRoomActionRequest(string roomId)
        {
            ChatRoom room = Room(roomId);
            JObject action = room != null && m_me != null ? NewAction(room, ELVONOActionType.ActionLeaveRoom, m_me) : new JObject();
            action["roomId"] = roomId;
            return Json(ActionRequest(action));
        }

        public void processLeaveRoomActionRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            JObject action = request != null ? (JObject)request["model"] : null;
            ELVONOErrorCode error = Leave(action != null ? Room((string)action["roomId"]) : null);
            if (error != ELVONOErrorCode.ErrorCodeNone)
            {
                AckError(ack, request, error);
                return;
            }
            Ack(ack, Json(request), null);
        }

        private ELVONOErrorCode Leave(ChatRoom room)
        {
            if (room == null || m_me == null || MyStatus(room) != ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                return ELVONOErrorCode.ErrorCodeRoomUserDoesNotExist;
            }
            if (room.Type == ELVONORoomType.RoomTypePrivateRoom)
            {
                return ELVONOErrorCode.ErrorCannotLeaveOrKickFromOneXOneRoom;
            }
            SetStatus(room, m_me.Id, ELVONORoomUserStatus.RoomUserStatusLeft);
            JObject action = NewAction(room, ELVONOActionType.ActionLeaveRoom, m_me);
            action["leftUserId"] = m_me.Id;
            action["leftUserNick"] = m_me.Nick;
            Publish(room, action);
            NotifyRoom("onRoomLeft", room);
            Notify(m_roomActionListeners, "onLeaveRoomAction", Json(action));
            return ELVONOErrorCode.ErrorCodeNone;
        }

        public string createDeleteRoomRequest(string roomId)
        {
            JObject request = new JObject();
            request["roomId"] = roomId;
            return Json(NewRequest(request));
        }

        public void processDeleteRoomRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = request != null ? Room((string)request["roomId"]) : null;
            if (room == null || room.IsDeleted)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomNotFound);
                return;
            }
            if (m_me == null || room.OwnerId != m_me.Id)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodePermissionDenied);
                return;
            }
            room.IsDeleted = true;
            Ack(ack, Json(request), null);
            NotifyRoom("onRoomDeleted", room);
        }

        #endregion

        #region Invites and join requests

        public string createAcceptJoinRoomInviteRequest(string roomId) { return UpdateJoinRequest(roomId, ELVONORoomUserStatus.RoomUserStatusJoined); }
        public string createRejectJoinRoomInviteRequest(string roomId) { return UpdateJoinRequest(roomId, ELVONORoomUserStatus.RoomUserStatusRejectedJoinInvitation); }
        public string createCancelJoinRoomRequest(string roomId) { return UpdateJoinRequest(roomId, ELVONORoomUserStatus.RoomUserStatusCanceledJoinRequest); }

        private string UpdateJoinRequest(string roomId, ELVONORoomUserStatus status)
        {
            JObject request = new JObject();
            request["roomId"] = roomId;
            request["roomStatus"] = (int)status;
            return Json(NewRequest(request));
        }

        /// <summary>
        /// The local user answers an invite (accept, reject) or takes back a join request.
        /// </summary>
        public void processUpdateJoinRoomRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatRoom room = request != null ? Room((string)request["roomId"]) : null;
            if (room == null || m_me == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomNotFound);
                return;
            }
            ELVONORoomUserStatus wanted = (ELVONORoomUserStatus)(int)request["roomStatus"];
            ELVONORoomUserStatus current = MyStatus(room);
            ELVONORoomUserStatus needed = wanted == ELVONORoomUserStatus.RoomUserStatusCanceledJoinRequest
                ? ELVONORoomUserStatus.RoomUserStatusJoinRequestSent
                : ELVONORoomUserStatus.RoomUserStatusInvited;
            if (current != needed)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorJoinRoomStatusAlreadyChanged);
                return;
            }
            if (wanted == ELVONORoomUserStatus.RoomUserStatusJoined)
            {
                if (JoinedCount(room) >= room.UserLimit)
                {
                    AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomMaxUserLimit);
                    return;
                }
                Join(room, m_me, ELVONORoomJoinMethod.RoomJoinMethodAcceptedInvite);
            }
            else
            {
                SetStatus(room, m_me.Id, wanted);
                bool rejected = wanted == ELVONORoomUserStatus.RoomUserStatusRejectedJoinInvitation;
                JObject action = NewAction(room, rejected ? ELVONOActionType.ActionUserRejectedInviteServerGenerated : ELVONOActionType.ActionUserCanceledRequestServerGenerated, m_me);
                Publish(room, action);
                Notify(m_roomActionListeners, rejected ? "onUserRejectedInviteAction" : "onUserCanceledRequestAction", Json(action));
            }
            Ack(ack, Json(request), null);
            NotifyRoom("onJoinRequestUpdated", room);
        }

        /// <summary>
        /// Join requests waiting in the rooms the local user runs (one room, or all of them).
        /// </summary>
        public string getPendingJoinRoomRequestInfoList()
        {
            return Json(PendingJoinRequests(null));
        }

        public string getPendingJoinRoomRequestInfoList(string roomId)
        {
            return Json(PendingJoinRequests(roomId));
        }

        private JArray PendingJoinRequests(string roomId)
        {
            JArray list = new JArray();
            foreach (ChatRoom room in m_rooms.Values)
            {
                if ((roomId != null && room.Id != roomId) || room.IsDeleted || !IsModerator(room))
                {
                    continue;
                }
                foreach (KeyValuePair<string, RoomMember> pair in room.Members)
                {
                    if (pair.Value.Status == ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
                    {
                        list.Add(PendingJoinRequest(room, pair.Key));
                    }
                }
            }
            return list;
        }

        private static JObject PendingJoinRequest(ChatRoom room, string userId)
        {
            JObject info = new JObject();
            info["objectId"] = room.Id + ":" + userId;
            info["roomId"] = room.Id;
            info["userId"] = userId;
            info["isRequestPending"] = true;
            return info;
        }

        public string createAcceptPendingJoinRoomRequest(string requestInfoId) { return PendingJoinRoomRequest(requestInfoId, true); }
        public string createRejectPendingJoinRoomRequest(string requestInfoId) { return PendingJoinRoomRequest(requestInfoId, false); }

        private string PendingJoinRoomRequest(string requestInfoId, bool accept)
        {
            string[] parts = (requestInfoId ?? string.Empty).Split(':');
            JObject request = new JObject();
            request["accept"] = accept;
            if (parts.Length == 2)
            {
                ChatRoom room = Room(parts[0]);
                if (room != null)
                {
                    request["pendingJoinRoomRequest"] = PendingJoinRequest(room, parts[1]);
                }
            }
            return Json(NewRequest(request));
        }

        /// <summary>
        /// A room's head lets a waiting user in, or turns the request down.
        /// </summary>
        public void processPendingJoinRoomRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            JObject info = request != null ? (JObject)request["pendingJoinRoomRequest"] : null;
            ChatRoom room = info != null ? Room((string)info["roomId"]) : null;
            ChatUser user = info != null ? User((string)info["userId"]) : null;
            if (room == null || user == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomNotFound);
                return;
            }
            if (!IsModerator(room))
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodePermissionDenied);
                return;
            }
            RoomMember member = Member(room, user.Id);
            if (member == null || member.Status != ELVONORoomUserStatus.RoomUserStatusJoinRequestSent)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorJoinRoomStatusAlreadyChanged);
                return;
            }
            if ((bool)request["accept"])
            {
                if (JoinedCount(room) >= room.UserLimit)
                {
                    AckError(ack, request, ELVONOErrorCode.ErrorCodeRoomMaxUserLimit);
                    return;
                }
                Join(room, user, ELVONORoomJoinMethod.RoomJoinMethodAdminAcceptedInvite);
            }
            else
            {
                member.Status = ELVONORoomUserStatus.RoomUserStatusJoinRequestRejected;
                JObject action = NewAction(room, ELVONOActionType.ActionAdminRejectedRequestServerGenerated, m_me);
                action["rejectedUserId"] = user.Id;
                action["rejectedUserNick"] = user.Nick;
                Publish(room, action);
                Notify(m_roomActionListeners, "onAdminRejectedRequestAction", Json(action));
            }
            info["isRequestPending"] = false;
            Ack(ack, Json(request), null);
            Notify(m_roomListeners, "onPendingJoinRoomRequestsUpdated", Json(PendingJoinRequests(null)));
        }

        private bool IsModerator(ChatRoom room)
        {
            RoomMember me = m_me != null ? Member(room, m_me.Id) : null;
            return me != null && me.Status == ELVONORoomUserStatus.RoomUserStatusJoined
                && (me.Role == ELVONORoomUserRole.RoleRoomSuperModerator || me.Role == ELVONORoomUserRole.RoleRoomModerator);
        }

        #endregion
    }
}
