/*
 * Answers every call of the chat bridge synchronously, without any network or native work. Getters
 * return null, string.Empty or false, and request builders return null. Every Process, Fetch and
 * Set method with a callback invokes it at once, on the caller's thread, with null payloads and an
 * error built from ErrorCodeNoAck. The only state is the static singleton in s_instance: Instance
 * creates it lazily and Shutdown clears it, so the next Instance read builds a new object. Callers
 * that parse the returned JSON strings must handle null as well as empty content.
 */
using System;
using System.Collections.Generic;
using ELVONO;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Requests;

namespace ELVONO.Bridge.Mock
{
    /// <summary>
    /// Has no instance fields, so every object behaves the same. Callers reach it through Instance,
    /// the only place in this class that constructs one.
    /// </summary>
    internal class ELVONOBridgeImpl
    {
        #region Properties

        /// <summary>
        /// Returns the same object on every read until Shutdown clears s_instance; the next read
        /// after that creates a fresh one.
        /// </summary>
        public static ELVONOBridgeImpl Instance
        {
            get
            {
                if (null == s_instance)
                {
                    s_instance = new ELVONOBridgeImpl();
                }
                return s_instance;
            }
        }

        #endregion

        #region Private + Protected Functions

        /// <summary>
        /// Clearing the static field is the whole teardown, because the object holds nothing else
        /// to release. When s_instance is already null the call changes nothing.
        /// </summary>
        static void RemoveBridgeInstance()
        {
            if (null != s_instance)
            {
                s_instance = null;
            }
        }
        #endregion

        #region Public + Internal Functions
        /// <summary>
        /// No object references are tracked, so there is nothing to release for any objectId, null
        /// included.
        /// </summary>
        public void RemoveElvonoObjectReference(string objectId) { }
        #endregion

        #region Connection and Session related
        /// <summary>
        /// The config is never read. When ack is non-null it fires before Initialize returns,
        /// always with ErrorCodeNoAck, so startup code that waits for a successful ack never
        /// continues. When ack is null the call does nothing.
        /// </summary>
        public void Initialize(FIZZSDKConfigImpl config, Action<ELVONOError> ack)
        {
            if (ack != null)
                ack(ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        public void SetLogLevel(ELVONOLogLevel logLevel)
        {
        }

        /// <summary>
        /// Returns true every time, even when no instance existed; afterwards Instance hands out a
        /// new object.
        /// </summary>
        public bool Shutdown() { RemoveBridgeInstance(); return true; }

        /// <summary>
        /// Always NotInitialized, which matches Initialize never reporting success.
        /// </summary>
        public ELVONOInitializationState GetInitializationState() { return ELVONOInitializationState.NotInitialized; }

        /// <summary>
        /// Always false, whatever Initialize or the callbacks reported.
        /// </summary>
        public bool IsConnected() { bool res = false; return res; }

        /// <summary>
        /// Returns null rather than an empty JSON array, so a parser must check for null before
        /// reading entries.
        /// </summary>
        public string GetRooms() { string roomsJSON = null; return roomsJSON; }

        public string GetActionsList(string roomId) { string actionsJSON = null; return actionsJSON; }

        /// <summary>
        /// Yields null for any roomId, including one that was passed to a creation or join request.
        /// </summary>
        public string GetMemberList(string roomId) { string membersJSON = null; return membersJSON; }

        public string GetLatestAction(string roomId) { string actionJSON = null; return actionJSON; }

        /// <summary>
        /// Always false, so no room ever shows an unread marker.
        /// </summary>
        public bool IsUnreadActionsExist(string roomId) { bool isUnread = false; return isUnread; }

        /// <summary>
        /// The ids are not recorded, so this has no effect on IsUnreadActionsExist or
        /// GetActionsList.
        /// </summary>
        public void MarkActionsAsRead(string roomId, List<string> actionIds) { }

        /// <summary>
        /// Nothing is cached, so there is nothing to remove for the room.
        /// </summary>
        public void Purge(string roomId) { }

        #endregion

        #region Local user props modification

        /// <summary>
        /// Returns string.Empty, while most other string getters here return null, so a caller that
        /// only tests for null treats the user id as present.
        /// </summary>
        public string GetUserId() { string str = string.Empty; return str; }
        public string GetUserMood() { string str = string.Empty; return str; }
        public string GetUserNick() { string str = string.Empty; return str; }
        /// <summary>
        /// Always false; together with IsPrivilegedUser, the local user is neither anonymous nor
        /// privileged.
        /// </summary>
        public bool IsAnonymousUser() { bool res = false; return res; }

        public bool IsPrivilegedUser() { bool res = false; return res; }

        /// <summary>
        /// Null rather than a JSON object, like the other JSON getters.
        /// </summary>
        public string GetAppMeta() { string jStr = null; return jStr; }

        #endregion

        #region Auto translate related

        /// <summary>
        /// Always false, even after SetAutoTranslation(true).
        /// </summary>
        public bool IsAutoTranslationEnabled() { bool res = false; return res; }

        /// <summary>
        /// autoTranslate is not stored. The ack, if given, receives ErrorCodeNoAck, and
        /// IsAutoTranslationEnabled keeps returning false.
        /// </summary>
        public void SetAutoTranslation(bool autoTranslate, Action<ELVONOError> ack)
        {
            if (ack != null)
                ack(ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        /// <summary>
        /// Always false, so callers that check this first never build a translate request.
        /// </summary>
        public bool IsTranslatableChatMessageAction(IFIZZChatMessageAction action) { bool res = false; return res; }

        public string CreateTranslateMessageRequest(IFIZZChatMessageAction action) { string requestStr = null; return requestStr; }

        /// <summary>
        /// The callback receives null for both the request and the translated action, not the
        /// request passed in, so a handler must check the error before reading either argument.
        /// </summary>
        public void ProcessTranslateMessageRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region Chat language related

        /// <summary>
        /// Null here and in GetSupportedChatLanguages, so language pickers have neither a current
        /// value nor choices.
        /// </summary>
        public string GetChatLanguage() { string str = null; return str; }

        public string GetSupportedChatLanguages() { string str = null; return str; }

        /// <summary>
        /// chatType is ignored; GetChatLanguage still returns null afterwards.
        /// </summary>
        public void UpdateChatLanguage(int chatType) { }

        #endregion
        #region Search related
        /// <summary>
        /// Both overloads return null for any name and type; pageSize makes no difference to the
        /// result.
        /// </summary>
        public string CreateSearchRequest(string name, ELVONOSearchType type) { string jStr = null; return jStr; }

        public string CreateSearchRequest(string name, ELVONOSearchType type, int pageSize) { string jStr = null; return jStr; }

        /// <summary>
        /// The callback gets null instead of the request passed in, together with ErrorCodeNoAck.
        /// </summary>
        public void ProcessSearchRequest(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        /// <summary>
        /// No paging position is kept, so every next-page call fails the same way as the first
        /// search.
        /// </summary>
        public void SearchNextPage(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void SearchNextPageCallback(string str1, string str2) { }
        #endregion
        #region Pending join room requests
        /// <summary>
        /// Accept and reject builders both return null, whatever the request info holds.
        /// </summary>
        public string CreateAcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo request) { string reqStr = null; return reqStr; }

        public string CreateRejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo request) { string reqStr = null; return reqStr; }

        /// <summary>
        /// Reports ErrorCodeNoAck with a null request, so the pending entry is neither accepted nor
        /// rejected.
        /// </summary>
        public void ProcessPendingJoinRoomRequest(IFIZZUpdatePendingJoinRoomRequest request, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessPendingJoinRoomRequestCallback(string str1, string str2) { }

        /// <summary>
        /// Both overloads, for one room or for all rooms, return null rather than a list.
        /// </summary>
        public string GetPendingJoinRoomRequestInfoList(string roomId) { string str = null; return str; }

        public string GetPendingJoinRoomRequestInfoList() { string str = null; return str; }



        #endregion

        #region Join Room Invite
        /// <summary>
        /// The three invite builders ignore roomId and return null.
        /// </summary>
        public string CreateRejectJoinRoomInviteRequest(string roomId) { string reqStr = null; return reqStr; }

        public string CreateCancelJoinRoomRequest(string roomId) { string reqStr = null; return reqStr; }

        public string CreateAcceptJoinRoomInviteRequest(string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// One process method covers reject, cancel and accept; each reports ErrorCodeNoAck with a
        /// null request.
        /// </summary>
        public void ProcessUpdateJoinRoomRequest(IFIZZUpdateJoinRoomRequest request, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessUpdateJoinRoomRequestCallback(string str1, string str2) { }

        #endregion
        #region Create Room related

        /// <summary>
        /// No argument is read or checked; an empty memberlist, a null password or a zero userLimit
        /// all give the same null result.
        /// </summary>
        public string CreateChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings, List<string> memberlist, string password, ELVONOAvatarInfo avatar, int userLimit) { string reqStr = null; return reqStr; }

        /// <summary>
        /// userId is ignored and the result is null.
        /// </summary>
        public string CreatePrivateChatRoomCreationRequest(string userId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// No room is created, so GetRoom, GetRooms and GetPrivateChatRoom still return null after
        /// this reports ErrorCodeNoAck.
        /// </summary>
        public void ProcessChatRoomCreationRequest(IFIZZCreateRoomRequest request, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessChatRoomCreationRequestCallback(string str1, string str2) { }
        #endregion

        #region Get Room related

        public string GetPrivateChatRoom(string userId) { string roomJSON = null; return roomJSON; }

        /// <summary>
        /// The room argument is not inspected; the result is null for any room, including null.
        /// </summary>
        public string GetPrivateChatRoomPartnerUserId(ELVONORoom room) { string str = null; return str; }


        public string GetRoom(string roomId) { string roomJSON = null; return roomJSON; }

        /// <summary>
        /// Null for every ELVONORoomType.
        /// </summary>
        public string GetRooms(ELVONORoomType type) { string roomsJSON = null; return roomsJSON; }

        /// <summary>
        /// roomFilters is not applied or read; the result is null.
        /// </summary>
        public string GetRoomIds(ELVONORoomType type, JSONArray roomFilters) { string roomIdsStr = null; return roomIdsStr; }
        #endregion

        #region Send Action related

        /// <summary>
        /// Both data and roomId are ignored and the result is null.
        /// </summary>
        public string CreateCustomActionSendRequest(string data, string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// Passes null for the request and for the created custom action, so a handler must check
        /// the error before using either.
        /// </summary>
        public void ProcessCustomActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessCustomActionSendRequestCallback(string str1, string str2) { }

        /// <summary>
        /// stickerId is not looked up; GetSticker would return null for it anyway.
        /// </summary>
        public string CreateStickerActionSendRequest(string stickerId, string roomId) { string reqStr = null; return reqStr; }

        public void ProcessStickerActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessStickerActionSendRequestCallback(string str1, string str2) { }

        /// <summary>
        /// The message is not stored, so GetActionsList and GetLatestAction stay null after
        /// sending.
        /// </summary>
        public string CreateChatMessageSendRequest(string msg, string roomId) { string reqStr = null; return reqStr; }

        public void ProcessChatMessageSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessChatMessageSendRequestCallback(string str1, string str2) { }

        public string CreateKickUserRequest(string userId, string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// Passes null for the kick action along with ErrorCodeNoAck, so room membership cannot
        /// change.
        /// </summary>
        public void ProcessKickUserRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        private static void ProcessKickUserRequestCallback(string str1, string str2) { }

        public string CreateLeaveRoomActionRequest(string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// Reports ErrorCodeNoAck with null request and action; any membership the caller assumes
        /// stays as it was.
        /// </summary>
        public void ProcessLeaveRoomActionRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        /// <summary>
        /// Cancel and send invite builders both ignore userId and roomId and return null.
        /// </summary>
        public string CreateCancelRoomInviteRequest(string userId, string roomId) { string reqStr = null; return reqStr; }

        public void ProcessCancelRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        public string CreateSendRoomInviteRequest(string userId, string roomId) { string reqStr = null; return reqStr; }

        public void ProcessSendRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        /// <summary>
        /// The five room settings builders each return null, whatever privacy, name, avatar, limit
        /// or password is given.
        /// </summary>
        public string CreateUpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting roomSettings, string roomId) { string reqStr = null; return reqStr; }

        public string CreateUpdateRoomNameRequest(string roomName, string roomId) { string reqStr = null; return reqStr; }

        public string CreateUpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId) { string reqStr = null; return reqStr; }

        public string CreateUpdateRoomUserLimitRequest(int userLimit, string roomId) { string reqStr = null; return reqStr; }

        public string CreateUpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSettings, string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// One process method serves all five room settings builders and always reports
        /// ErrorCodeNoAck with a null settings action.
        /// </summary>
        public void ProcessUpdateRoomSettingsRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region Join, Transient Join and Cancel Room Request related

        /// <summary>
        /// Join builders, with or without a password and including the transient form, return null.
        /// </summary>
        public string CreateJoinRoomRequest(string roomId) { string reqStr = null; return reqStr; }

        public string CreateJoinRoomRequest(string roomId, string password) { string reqStr = null; return reqStr; }

        public string CreateJoinTransientRoomRequest(string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// The callback receives a null request, so no joined room becomes visible through GetRoom
        /// or GetRooms.
        /// </summary>
        public void ProcessJoinRoomRequest(IFIZZJoinRoomRequest request, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region Leave Room Request related

        /// <summary>
        /// roomId is ignored and the result is null.
        /// </summary>
        public string CreateLeaveRoomRequest(string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// Reports ErrorCodeNoAck with a null request.
        /// </summary>
        public void ProcessLeaveRoomRequest(IFIZZLeaveRoomRequest request, Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region Profile Props related

        /// <summary>
        /// Null, so avatar pickers have no entries.
        /// </summary>
        public string GetAvatarsList() { string jStr = null; return jStr; }

        /// <summary>
        /// Nick, mood and avatar builders return null, and GetUserNick and GetUserMood keep
        /// returning string.Empty.
        /// </summary>
        public string CreateUpdateProfileNickRequest(string nick) { string reqStr = null; return reqStr; }

        public string CreateUpdateProfileMoodRequest(string mood) { string reqStr = null; return reqStr; }

        public string CreateUpdateProfileAvatarRequest(ELVONOAvatarInfo avatarInfo) { string reqStr = null; return reqStr; }

        /// <summary>
        /// The profile is not changed; the callback receives null and ErrorCodeNoAck.
        /// </summary>
        public void ProcessUpdateProfileRequest(IFIZZUpdateProfileRequest request, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region Delete Room Request related

        public string CreateDeleteRoomRequest(string roomId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// No room is removed; the callback receives null and ErrorCodeNoAck.
        /// </summary>
        public void ProcessDeleteRoomRequest(IFIZZDeleteRoomRequest request, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region Relationship

        /// <summary>
        /// Every relationship builder from here to CreateUnBlockUserRequest ignores userId and
        /// returns null.
        /// </summary>
        public string CreateSendFriendRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateAcceptFriendRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateRejectFriendRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateCancelFriendRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateUnFriendUserRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateAddFavouriteFriendRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateRemoveFavouriteFriendRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateFollowUserRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateUnFollowUserRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateBlockUserRequest(string userId) { string reqStr = null; return reqStr; }

        public string CreateUnBlockUserRequest(string userId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// A single process method serves all relationship builders; it always reports
        /// ErrorCodeNoAck with a null request.
        /// </summary>
        public void ProcessChangeRelationshipRequest(IFIZZChangeRelationshipRequest request, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        /// <summary>
        /// Null for every list type, whether friends, favourites, followers or blocked.
        /// </summary>
        public string GetRelationshipList(ELVONORelationshipListType type) { string userIdsJSON = null; return userIdsJSON; }

        /// <summary>
        /// Always false, so no user ever appears friended, followed or blocked.
        /// </summary>
        public bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type) { bool isUser = false; return isUser; }

        #endregion

        #region Profile related

        /// <summary>
        /// Null both for the local user and, in GetProfileById, for any userId.
        /// </summary>
        public string GetMyProfile() { string profileJSON = null; return profileJSON; }

        public string GetProfileById(string userId) { string profileJSON = null; return profileJSON; }

        /// <summary>
        /// Returns false for any roomId, and no history is loaded.
        /// </summary>
        public bool FetchRoomHistory(string roomId) { bool history = false; return history; }

        /// <summary>
        /// Null even for an empty or null id list.
        /// </summary>
        public string CreateFetchUserProfilesRequest(List<string> arrUserId) { string reqStr = null; return reqStr; }

        /// <summary>
        /// No profiles are fetched; the callback receives a null request and ErrorCodeNoAck.
        /// </summary>
        public void ProcessFetchUserProfilesRequest(IFIZZFetchUserProfilesRequest request, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }
        #endregion

        #region ELVONORegisterView related

        /// <summary>
        /// Shows nothing and never calls appCallbackUrl; ShowLoginView behaves the same.
        /// </summary>
        public void ShowRegisterView(string appCallbackUrl) { }

        public void ShowLoginView(string appCallbackUrl) { }

        #endregion

        #region ELVONOStatus related

        /// <summary>
        /// The status argument of the callback is always null, paired with ErrorCodeNoAck.
        /// </summary>
        public void FetchElvonoStatus(Action<ELVONOStatus, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        #endregion

        #region RemoteConfig related

        /// <summary>
        /// The sticker list passed to the callback is null, not empty, so handlers must check it
        /// before iterating.
        /// </summary>
        public void FetchStickers(string packId, Action<List<IFIZZSticker>, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }

        /// <summary>
        /// Null rather than an empty pack array.
        /// </summary>
        public string GetStickerPacks() { string packJSOnArrayStr = null; return packJSOnArrayStr; }

        /// <summary>
        /// Null for any stickerId.
        /// </summary>
        public string GetSticker(string stickerId) { string stickerJSONStr = null; return stickerJSONStr; }
        #endregion

        #region SmartTopics related
        /// <summary>
        /// Topic titles and the items for any title both come back as null.
        /// </summary>
        public string GetTopicTitles() { string json = null; return json; }

        public string GetItemsForTopic(string topicTitle) { string json = null; return json; }

        #endregion

        #region User registration and Session Config Creation
        /// <summary>
        /// Nothing is sent: the credentials and environment are ignored, and the callback receives
        /// a null FIZZSDKConfig, so it cannot be passed on to Initialize.
        /// </summary>
        public void CreateOrFindUser(string clientSecret, string appId, string gameUserId, FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONOError> ack)
        {
            if (ack != null)
                ack(null, ELVONOErrorImpl.Create(ELVONOErrorCode.ErrorCodeNoAck));
        }
        #endregion

        #region ClearDB
        /// <summary>
        /// No local data is kept, so there is nothing to clear.
        /// </summary>
        public void ClearDB()
        {
        }
        #endregion

        // Used to create single instance of ELVONOBridgeImpl.
        static ELVONOBridgeImpl s_instance = null;

    }
}
