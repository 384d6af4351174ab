// Stand-in for the chat SDK's native side: user profiles, relationships and search (see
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
        /// Answers profile, relationship and search calls from users held in memory. Each create
        /// method wraps its arguments in a request object through NewRequest and returns it as
        /// JSON, some of it Base64-encoded. The matching process method looks the request up by id,
        /// changes the local user or the relationship lists, acknowledges through the ack proxy and
        /// then notifies the registered listeners. A relationship change updates both users' lists,
        /// but only the local user's side is recorded for the onRelationshipsChanged notice. Search
        /// results are kept per request id, and SendSearchPage hands them out a page at a time,
        /// removing each page it sends from the stored list.
        /// </summary>
        private const int ProfileMood = 0x01;
        private const int ProfileNick = 0x8;
        private const int ProfileAvatar = 0x10;

        #region Profiles

        private JObject Profile(ChatUser user)
        {
            JObject json = new JObject();
            json["objectId"] = user.Id;
            json["userId"] = user.Id;
            json["nick"] = user.Nick;
            json["mood"] = user.Mood;
            json["isPrivileged"] = true;
            return json;
        }

        public string getMyProfile() { return m_me != null ? Json(Profile(m_me)) : null; }

        public string getMyElvonoProfile() { return getMyProfile(); }

        public string getProfile(string userId)
        {
            ChatUser user = User(userId);
            return user != null ? Json(Profile(user)) : null;
        }

        public string createUpdateProfileNickRequest(string nickBase64)
        {
            return ToBase64(Json(ProfileRequest(ProfileNick, "nick", FromBase64(nickBase64))));
        }

        public string createUpdateProfileMoodRequest(string moodBase64)
        {
            return ToBase64(Json(ProfileRequest(ProfileMood, "status", FromBase64(moodBase64))));
        }

        /// <summary>
        /// There is no avatar catalogue, so no avatar id names a picture.
        /// </summary>
        public string createUpdateProfileAvatarRequest(string avatarId)
        {
            return Json(ProfileRequest(ProfileAvatar, "avatar", avatarId));
        }

        private JObject ProfileRequest(int property, string key, string value)
        {
            JObject settings = new JObject();
            settings[key] = value;
            JObject request = new JObject();
            request["updatedProperties"] = property;
            request["profileSettings"] = settings;
            return NewRequest(request);
        }

        public void processUpdateProfileRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            if (request == null || m_me == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeMissingParameter);
                return;
            }
            int property = (int)request["updatedProperties"];
            JObject settings = (JObject)request["profileSettings"];
            if (property == ProfileAvatar)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeInvalidParameterFormat);
                return;
            }
            if (property == ProfileNick)
            {
                m_me.Nick = (string)settings["nick"] ?? string.Empty;
            }
            else if (property == ProfileMood)
            {
                m_me.Mood = (string)settings["status"] ?? string.Empty;
            }
            Ack(ack, Json(request), null);
            Notify(m_profileListeners, "onUpdateProfile", Json(Profile(m_me)));
            if (property == ProfileNick)
            {
                Notify(m_profileListeners, "onProfileNickUpdate", m_me.Nick);
            }
            else
            {
                Notify(m_profileListeners, "onProfileMoodUpdate", m_me.Mood);
            }
        }

        public string createFetchUserProfilesRequest(string userIdsJson)
        {
            JObject request = new JObject();
            request["userIds"] = JArray.Parse(userIdsJson);
            return Json(NewRequest(request));
        }

        public void processFetchUserProfilesRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            if (request == null)
            {
                AckError(ack, null, ELVONOErrorCode.ErrorCodeMissingParameter);
                return;
            }
            JArray profiles = new JArray();
            foreach (JToken userId in (JArray)request["userIds"])
            {
                ChatUser user = User((string)userId);
                if (user != null)
                {
                    profiles.Add(Profile(user));
                }
            }
            Ack(ack, Json(request), null);
            Notify(m_profileListeners, "onProfilesFetched", Json(profiles));
        }

        #endregion

        #region Relationships

        private List<string> List(ChatUser user, ELVONORelationshipListType type)
        {
            List<string> users;
            if (!user.Relationships.TryGetValue((int)type, out users))
            {
                users = new List<string>();
                user.Relationships[(int)type] = users;
            }
            return users;
        }

        private bool InList(ChatUser user, ELVONORelationshipListType type, string userId)
        {
            return List(user, type).Contains(userId);
        }

        public string getRelationshipList(int type)
        {
            if (m_me == null)
            {
                return null;
            }
            JObject json = new JObject();
            json["objectId"] = m_me.Id + ":" + type;
            json["ownerId"] = m_me.Id;
            json["listId"] = type;
            json["name"] = ((ELVONORelationshipListType)type).ToString();
            json["users"] = new JArray(List(m_me, (ELVONORelationshipListType)type).ToArray());
            return Json(json);
        }

        public bool isUserInRelationshipList(string userId, int type)
        {
            return m_me != null && InList(m_me, (ELVONORelationshipListType)type, userId);
        }

        public string createSendFriendRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationSendFriendRequest, userId); }
        public string createAcceptFriendRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationAcceptFriendRequest, userId); }
        public string createRejectFriendRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationRejectFriendRequest, userId); }
        public string createCancelFriendRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationCancelFriendRequest, userId); }
        public string createUnFriendUserRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationUnFriend, userId); }
        public string createAddFavouriteFriendRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationFavouriteFriend, userId); }
        public string createRemoveFavouriteFriendRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationRemoveFavouriteFriend, userId); }
        public string createFollowUserRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationFollow, userId); }
        public string createUnFollowUserRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationUnFollow, userId); }
        public string createBlockUserRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationBlock, userId); }
        public string createUnBlockUserRequest(string userId) { return RelationshipRequest(ELVONORelationshipCommand.RelationUnBlock, userId); }

        private string RelationshipRequest(ELVONORelationshipCommand command, string userId)
        {
            JObject request = new JObject();
            request["userId"] = userId;
            request["command"] = (int)command;
            return Json(NewRequest(request));
        }

        public void processChangeRelationshipRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            ChatUser other = request != null ? User((string)request["userId"]) : null;
            if (other == null || m_me == null)
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeElvonoUserNotFound);
                return;
            }
            Dictionary<int, JObject> changes = new Dictionary<int, JObject>();
            ELVONOErrorCode error = ChangeRelationship((ELVONORelationshipCommand)(int)request["command"], other, changes);
            if (error != ELVONOErrorCode.ErrorCodeNone)
            {
                AckError(ack, request, error);
                return;
            }
            Ack(ack, Json(request), null);
            JArray changeList = new JArray();
            foreach (JObject change in changes.Values)
            {
                changeList.Add(change);
            }
            if (changeList.Count > 0)
            {
                Notify(m_relationshipListeners, "onRelationshipsChanged", Json(changeList));
            }
        }

        private ELVONOErrorCode ChangeRelationship(ELVONORelationshipCommand command, ChatUser other, Dictionary<int, JObject> changes)
        {
            ChatUser me = m_me;
            switch (command)
            {
                case ELVONORelationshipCommand.RelationSendFriendRequest:
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeFriends, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeAlreadyFriends;
                    }
                    if (InList(other, ELVONORelationshipListType.RelationshipListTypeBlocked, me.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeUserIsBlocked;
                    }
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipAlreadyExists;
                    }
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, other.Id))
                    {
                        return ChangeRelationship(ELVONORelationshipCommand.RelationAcceptFriendRequest, other, changes);
                    }
                    Add(me, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests, other, changes);
                    Add(other, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, me, null);
                    break;
                case ELVONORelationshipCommand.RelationAcceptFriendRequest:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    Remove(me, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, other, changes);
                    Remove(other, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests, me, null);
                    Add(me, ELVONORelationshipListType.RelationshipListTypeFriends, other, changes);
                    Add(other, ELVONORelationshipListType.RelationshipListTypeFriends, me, null);
                    break;
                case ELVONORelationshipCommand.RelationRejectFriendRequest:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    Remove(me, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, other, changes);
                    Remove(other, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests, me, null);
                    Add(other, ELVONORelationshipListType.RelationshipListTypeRejectedByOthers, me, null);
                    break;
                case ELVONORelationshipCommand.RelationCancelFriendRequest:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    Remove(me, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests, other, changes);
                    Remove(other, ELVONORelationshipListType.RelationshipListTypeReceivedFriendRequests, me, null);
                    break;
                case ELVONORelationshipCommand.RelationUnFriend:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeFriends, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    Unfriend(me, other, changes);
                    break;
                case ELVONORelationshipCommand.RelationFavouriteFriend:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeFriends, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeFavFriends, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeAlreadyFavourite;
                    }
                    Add(me, ELVONORelationshipListType.RelationshipListTypeFavFriends, other, changes);
                    break;
                case ELVONORelationshipCommand.RelationRemoveFavouriteFriend:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeFavFriends, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    Remove(me, ELVONORelationshipListType.RelationshipListTypeFavFriends, other, changes);
                    break;
                case ELVONORelationshipCommand.RelationFollow:
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeFollowing, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeAlreadyFollowing;
                    }
                    Add(me, ELVONORelationshipListType.RelationshipListTypeFollowing, other, changes);
                    Add(other, ELVONORelationshipListType.RelationshipListTypeFollowers, me, null);
                    break;
                case ELVONORelationshipCommand.RelationUnFollow:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeFollowing, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeRelationshipNotFound;
                    }
                    Remove(me, ELVONORelationshipListType.RelationshipListTypeFollowing, other, changes);
                    Remove(other, ELVONORelationshipListType.RelationshipListTypeFollowers, me, null);
                    break;
                case ELVONORelationshipCommand.RelationBlock:
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeBlocked, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeAlreadyBlocked;
                    }
                    if (InList(me, ELVONORelationshipListType.RelationshipListTypeFriends, other.Id))
                    {
                        Unfriend(me, other, changes);
                    }
                    Add(me, ELVONORelationshipListType.RelationshipListTypeBlocked, other, changes);
                    break;
                case ELVONORelationshipCommand.RelationUnBlock:
                    if (!InList(me, ELVONORelationshipListType.RelationshipListTypeBlocked, other.Id))
                    {
                        return ELVONOErrorCode.ErrorCodeNotABlocker;
                    }
                    Remove(me, ELVONORelationshipListType.RelationshipListTypeBlocked, other, changes);
                    break;
                default:
                    return ELVONOErrorCode.ErrorCodeInvalidParameterFormat;
            }
            return ELVONOErrorCode.ErrorCodeNone;
        }

        private void Unfriend(ChatUser me, ChatUser other, Dictionary<int, JObject> changes)
        {
            Remove(me, ELVONORelationshipListType.RelationshipListTypeFriends, other, changes);
            Remove(other, ELVONORelationshipListType.RelationshipListTypeFriends, me, null);
            Remove(me, ELVONORelationshipListType.RelationshipListTypeFavFriends, other, changes);
            Remove(other, ELVONORelationshipListType.RelationshipListTypeFavFriends, me, null);
        }

        private void Add(ChatUser owner, ELVONORelationshipListType type, ChatUser user, Dictionary<int, JObject> changes)
        {
            List<string> users = List(owner, type);
            if (!users.Contains(user.Id))
            {
                users.Add(user.Id);
                RecordChange(changes, type, "addedUsers", user.Id);
            }
        }

        private void Remove(ChatUser owner, ELVONORelationshipListType type, ChatUser user, Dictionary<int, JObject> changes)
        {
            if (List(owner, type).Remove(user.Id))
            {
                RecordChange(changes, type, "removedUsers", user.Id);
            }
        }

        private static void RecordChange(Dictionary<int, JObject> changes, ELVONORelationshipListType type, string key, string userId)
        {
            if (changes == null)
            {
                return;
            }
            JObject change;
            if (!changes.TryGetValue((int)type, out change))
            {
                change = new JObject();
                change["listId"] = (int)type;
                change["addedUsers"] = new JArray();
                change["removedUsers"] = new JArray();
                changes[(int)type] = change;
            }
            ((JArray)change[key]).Add(userId);
        }

        #endregion

        #region Search

        public string createSearchRequest(string nameBase64, int type)
        {
            return createSearchRequest(nameBase64, type, 0);
        }

        /// <summary>
        /// With a page size above zero, the results come a page at a time.
        /// </summary>
        public string createSearchRequest(string nameBase64, int type, int pageSize)
        {
            JObject request = new JObject();
            request["name"] = FromBase64(nameBase64);
            request["type"] = type;
            request["pageSize"] = pageSize;
            request["isNextPageAvailable"] = false;
            return ToBase64(Json(NewRequest(request)));
        }

        public void processSearchRequest(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            if (request == null)
            {
                AckError(ack, null, ELVONOErrorCode.ErrorCodeMissingParameter);
                return;
            }
            string name = ((string)request["name"] ?? string.Empty).ToLowerInvariant();
            List<JObject> found = new List<JObject>();
            if ((int)request["type"] == (int)ELVONOSearchType.SearchTypeUser)
            {
                foreach (ChatUser user in m_users.Values)
                {
                    if (user != m_me && !string.IsNullOrEmpty(user.Nick) && user.Nick.ToLowerInvariant().Contains(name))
                    {
                        found.Add(Profile(user));
                    }
                }
            }
            else
            {
                foreach (ChatRoom room in m_rooms.Values)
                {
                    if (!room.IsDeleted && room.Type == ELVONORoomType.RoomTypeUserRoom
                        && room.Settings != ELVONORoomPrivacySetting.RoomPrivacySettingSecret
                        && room.Name.ToLowerInvariant().Contains(name))
                    {
                        found.Add(SearchedRoom(room));
                    }
                }
            }
            m_searchResults[requestId] = found;
            SendSearchPage(request, ack);
        }

        public void searchNextPage(string requestId, AndroidJavaProxy ack)
        {
            JObject request = Request(requestId);
            if (request == null || !m_searchResults.ContainsKey(requestId))
            {
                AckError(ack, request, ELVONOErrorCode.ErrorCodeMissingParameter);
                return;
            }
            SendSearchPage(request, ack);
        }

        private void SendSearchPage(JObject request, AndroidJavaProxy ack)
        {
            List<JObject> found = m_searchResults[(string)request["objectId"]];
            int pageSize = (int)request["pageSize"];
            int count = pageSize > 0 ? Math.Min(pageSize, found.Count) : found.Count;
            JArray page = new JArray();
            for (int i = 0; i < count; i++)
            {
                page.Add(found[i]);
            }
            found.RemoveRange(0, count);
            request["isNextPageAvailable"] = found.Count > 0;

            bool isUserSearch = (int)request["type"] == (int)ELVONOSearchType.SearchTypeUser;
            JObject result = new JObject();
            result["objectId"] = NewId("searchResult");
            result[isUserSearch ? "userSearchList" : "roomSearchList"] = page;
            string requestJson = Json(request);
            Ack(ack, requestJson, null);
            Notify(m_searchListeners, isUserSearch ? "onSearchUserResult" : "onSearchRoomResult", Json(result), requestJson);
        }

        private JObject SearchedRoom(ChatRoom room)
        {
            JObject json = new JObject();
            json["objectId"] = room.Id;
            json["roomId"] = room.Id;
            json["name"] = room.Name;
            json["type"] = (int)room.Type;
            json["userLimit"] = room.UserLimit;
            json["userCount"] = JoinedCount(room);
            json["roomSettings"] = (int)room.Settings;
            return json;
        }

        #endregion
    }
}
