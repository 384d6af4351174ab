using System;
using System.Collections.Generic;

using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Actions;

using ELVONO.Managers;
using Debug = UnityEngine.Debug;

using UnityEngine;
using ELVONO.ELVONOEnum;

namespace ELVONO
{
    /// <summary>
    /// ElvoNo SDK API
    /// </summary>
    public class FIZZSDK
    {
        /// <summary>
        /// Gets the SDK version.
        /// </summary>
        /// <value>The SDK version.</value>
        public static string SDKVersion
        {
            get
            {
                return "v0.5.14";
            }
        }

        /// <summary>
        /// Initialize(FIZZSDKConfig,Action<ELVONOError>)
        /// initializes the Elvono SDK.
        /// This method initializes the SDK for a particular user identified by token.
        /// The ack returned does **not** imply that the SDK has been initialized successfully.
        /// The completion can be determined via GetInitializationState().
        /// </summary>
        public static void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack)
        {
            ELVONOBridgeManager.Initialize(config, ack);
        }

        /// <summary>
        /// GetInitializationState()
        /// returns the initialization state of the SDK.
        /// </summary>
        public static ELVONOInitializationState GetInitializationState()
        {
            return ELVONOBridgeManager.GetInitializationState();
        }

        /// <summary>
        /// Set the log levels for the ELVONO SDK.
        /// </summary>
        /// <param name="logLevel"></param>
        public static void SetLogLevel(ELVONOLogLevel logLevel)
        {
            ELVONOBridgeManager.SetLogLevel(logLevel);
        }

        /// <summary>
        /// IsConnected()
        /// Returns true when the SDK is connected to the networking infrastructure.
        /// </summary>
        public static bool IsConnected()
        {
            return ELVONOBridgeManager.IsConnected();
        }

        /// <summary>
        /// GetRooms()
        /// Returns the list of rooms
        /// </summary>
        public static List<ELVONORoom> GetRooms()
        {
            return ELVONOBridgeManager.GetRooms();
        }

        /// <summary>
        /// GetUserId()
        /// Returns the logged in user id
        /// </summary>
        public static string GetUserId()
        {
            return ELVONOBridgeManager.GetUserId();
        }

        /// <summary>
        /// GetUserMood()
        /// Returns the logged in user's mood
        /// </summary>
        public static string GetUserMood()
        {
            return ELVONOBridgeManager.GetUserMood();
        }

        /// <summary>
        /// GetUserNick()
        /// Returns the logged in user's nick
        /// </summary>
        public static string GetUserNick()
        {
            return ELVONOBridgeManager.GetUserNick();
        }

        /// <summary>
        /// IsAnonymousUser()
        /// Returns true if is anonymous user
        /// </summary>
        public static bool IsAnonymousUser()
        {
            return ELVONOBridgeManager.IsAnonymousUser();
        }

        /// <summary>
        /// IsPrivilegedUser()
        /// Returns true if is privileged user
        /// </summary>
        public static bool IsPrivilegedUser()
        {
            return ELVONOBridgeManager.IsPrivilegedUser();
        }

        /// <summary>
        /// GetAppMeta()
        /// Returns the app meta info object (ELVONOAppMeta) for the current user.
        /// </summary>
        public static ELVONOAppMeta GetAppMeta()
        {
            return ELVONOBridgeManager.GetAppMeta();
        }

        /// <summary>
        /// IsAutoTranslationEnabled()
        /// </summary>
        public static bool IsAutoTranslationEnabled()
        {
            return ELVONOBridgeManager.IsAutoTranslationEnabled();
        }

        /// <summary>
        /// SetAutoTranslation(bool autoTranslate, Action<ELVONOError> ack)
        /// Enables or disables the auto translation of chat messages.
        /// </summary>
        /// <returns>void</returns>
        public static void SetAutoTranslation(bool autoTranslate, Action<ELVONOError> ack)
        {
            ELVONOBridgeManager.SetAutoTranslation(autoTranslate, ack);
        }

        /// <summary>
        /// IsTranslatableChatMessageAction(IFIZZChatMessageAction message)
        /// Returns true if the chat message can be translated.
        /// If false, attempting to call the translate method with the chatMessage parameter will result in an error.
        /// </summary>
        public static bool IsTranslatableChatMessageAction(IFIZZChatMessageAction message)
        {
            return ELVONOBridgeManager.IsTranslatableChatMessageAction(message);
        }

        /// <summary>
        /// CreateTranslateMessageRequest(IFIZZChatMessageAction chatMessage)
        /// Creates a translate message request in order to manually translate messages to the chat language for the session.
        /// A convenient method for the consumer to verify if the chat message can be translated is 'IsTranslatableChatMessageAction'.
        /// Attempting to call the translate method with a chat message which cannot be translated will result in an error.
        /// </summary>
        public static void CreateTranslateMessageRequest(IFIZZChatMessageAction message, out IFIZZActionRequest request)
        {
            ELVONOBridgeManager.CreateTranslateMessageRequest(message, out request);
        }

        /// <summary>
        /// ProcessTranslateMessageRequest(IFIZZActionRequest translateRequest)
        /// Initiates the asynchronous translate message request in order to manually translate messages to the chat language for the session.
        /// Result is returned in the ack callback.
        /// A convenient method for the consumer to verify if the chat message can be translated is 'IsTranslatableChatMessageAction'.
        /// Attempting to call the translate method with a chat message which cannot be translated will result in an error.
        /// </summary>
        public static void ProcessTranslateMessageRequest(IFIZZActionRequest translateRequest, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessTranslateMessageRequest(translateRequest, ack);
        }

        /// <summary>
        /// GetChatLanguage()
        /// Gets the language previously set by UpdateChatLanguage(ELVONOLanguage)
        /// </summary>
        /// <returns>ELVONOLanguage, the chat language</returns>
        public static ELVONOLanguage GetChatLanguage()
        {
            return ELVONOBridgeManager.GetChatLanguage();
        }

        /// <summary>
        /// GetSupportedChatLanguages()
        /// Gets the list of supported chat languages supported by the SDK and Server.
        /// </summary>
        public static List<ELVONOLanguage> GetSupportedChatLanguages()
        {
            return ELVONOBridgeManager.GetSupportedChatLanguages();
        }

        /// <summary>
        /// UpdateChatLanguage(ELVONOLanguage)
        /// Updates the destination language all incoming messages should be translated to.
        /// </summary>
        public static void UpdateChatLanguage(ELVONOLanguage chatLanguage)
        {
            ELVONOBridgeManager.UpdateChatLanguage(chatLanguage);
        }

        /// <summary>
        /// CreateSearchRequest(string name, ELVONOSearchType type, out IFIZZSearchRequest request)
        /// Creates the search request
        /// </summary>
        public static void CreateSearchRequest(string name, ELVONOSearchType type, out IFIZZSearchRequest request)
        {
            ELVONOBridgeManager.CreateSearchRequest(name, type, out request);
        }

        /// <summary>
        /// CreateSearchRequest(string name, ELVONOSearchType type,
        /// int pageSize, out IFIZZSearchRequest request)
        /// Creates the search request
        /// </summary>
        public static void CreateSearchRequest(string name, ELVONOSearchType type, int pageSize, out IFIZZSearchRequest request)
        {
            ELVONOBridgeManager.CreateSearchRequest(name, type, pageSize, out request);
        }

        /// <summary>
        /// ProcessSearchRequest(IFIZZSearchRequest, Action<IFIZZSearchRequest, ELVONOError>)
        /// Processes a previously created search request.
        /// </summary>
        public static void ProcessSearchRequest(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessSearchRequest(request, ack);
        }

        /// <summary>
        /// Requests next page of results of the given search request.
        /// </summary>
        public static void SearchNextPage(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.SearchNextPage(request, ack);
        }

        /// <summary>
        /// CreateAcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo)
        /// Creates and returns an accept join request for a pending request containing the user Id and room Id.
        /// This request should be passed to ProcessPendingJoinRoomRequest to accept the join room request.
        /// </summary>
        public static void CreateAcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo, out IFIZZUpdatePendingJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateAcceptPendingJoinRoomRequest(pendingJoinRoomRequestInfo, out request);
        }

        /// <summary>
        /// CreateRejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo)
        /// Creates and returns a reject join request for a pending request containing the user Id and room Id.
        /// This request should be passed to ProcessPendingJoinRoomRequest to reject the join room request
        /// </summary>
        public static void CreateRejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo, out IFIZZUpdatePendingJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateRejectPendingJoinRoomRequest(pendingJoinRoomRequestInfo, out request);
        }

        /// <summary>
        /// ProcessPendingJoinRoomRequest(IFIZZUpdatePendingJoinRoomRequest request)
        /// Initiates the process of Rejecting Or Accepting a Pending Join Room Request
        /// </summary>
        public static void ProcessPendingJoinRoomRequest(IFIZZUpdatePendingJoinRoomRequest request, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessPendingJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// GetPendingJoinRoomRequestInfoList(string roomId)
        /// Gets all the Pending Join Request info objects for a given room ID.
        /// These info objects contain the user ID
        /// </summary>
        /// <param name="roomId" type="string">
        /// The id of the room of the join requests.
        /// </param>
        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList(string roomId)
        {
            return ELVONOBridgeManager.GetPendingJoinRoomRequestInfoList(roomId);
        }

        /// <summary>
        /// GetPendingJoinRoomRequestInfoList()
        /// Gets all the Pending Join Request info objects.
        /// These info objects contain the user ID
        /// </summary>
        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList()
        {
            return ELVONOBridgeManager.GetPendingJoinRoomRequestInfoList();
        }

        /// <summary>
        /// CreateRejectJoinRoomInviteRequest(string roomId)
        /// Creates and returns a reject join request for an invite containing the room Id.
        /// This request should be passed to ProcessUpdateJoinRoomRequest to reject the join invitation request
        /// </summary>
        public static void CreateRejectJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateRejectJoinRoomInviteRequest(roomId, out request);
        }

        /// <summary>
        /// CreateCancelJoinRoomRequest(string roomId)
        /// Creates and returns a cancel join request for a pending request containing the room Id.
        /// This request should be passed to ProcessUpdateJoinRoomRequest to cancel the join request
        /// </summary>
        public static void CreateCancelJoinRoomRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateCancelJoinRoomRequest(roomId, out request);
        }

        /// <summary>
        /// CreateAcceptJoinRoomInviteRequest(string roomId)
        /// Creates and returns an accept join request for a invite containing the room Id.
        /// This request should be passed to ProcessUpdateJoinRoomRequest to accept the join room invite
        /// </summary>
        public static void CreateAcceptJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateAcceptJoinRoomInviteRequest(roomId, out request);
        }

        /// <summary>
        /// ProcessUpdateJoinRoomRequest(IFIZZUpdateJoinRoomRequest request)
        /// Initiates the process of Rejecting or Accepting a Join Room Invite OR cancelling a Join Room Request
        /// </summary>
        public static void ProcessUpdateJoinRoomRequest(IFIZZUpdateJoinRoomRequest request, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessUpdateJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// CreateChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings, List<string> memberList, string password, ELVONOAvatarInfo avatar, int userLimit)
        /// Creates the room creation request
        /// </summary>
        public static void CreateChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings, List<string> memberList, string password, ELVONOAvatarInfo avatar, int userLimit, out IFIZZCreateRoomRequest request)
        {
            ELVONOBridgeManager.CreateChatRoomCreationRequest(roomName, settings, memberList, password, avatar, userLimit, out request);
        }

        /// <summary>
        /// CreatePrivateChatRoomCreationRequest(string userId)
        /// Creates the private chat room creation request
        /// </summary>
        public static void CreatePrivateChatRoomCreationRequest(string userId, out IFIZZCreateRoomRequest request)
        {
            ELVONOBridgeManager.CreatePrivateChatRoomCreationRequest(userId, out request);
        }

        /// <summary>
        /// ProcessChatRoomCreationRequest(IFIZZCreateRoomRequest request)
        /// Processes the request to create a chat room.
        /// </summary>
        public static void ProcessChatRoomCreationRequest(IFIZZCreateRoomRequest request, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessChatRoomCreationRequest(request, ack);
        }

        /// <summary>
        /// GetPrivateChatRoom(string userId)
        /// Returns the ELVONORoom object for the private chat room with the given uuid
        /// </summary>
        /// <param name="userId" type="string">
        /// The uuid of the user
        /// </param>
        public static ELVONORoom GetPrivateChatRoom(string userId)
        {
            return ELVONOBridgeManager.GetPrivateChatRoom(userId);
        }

        /// <summary>
        /// GetPrivateChatRoomPartnerUserId(ELVONORoom room)
        /// Returns the uuid of the user at the opposite end of the private chat room i.e. not the logged in user
        /// </summary>
        /// <param name="room" type="ELVONORoom">
        /// The ELVONORoom object of private chat room
        /// </param>
        public static string GetPrivateChatRoomPartnerUserId(ELVONORoom room)
        {
            return ELVONOBridgeManager.GetPrivateChatRoomPartnerUserId(room);
        }

        /// <summary>
        /// GetRoom(string roomId)
        /// Returns the ELVONORoom object for the room with the given roomId.
        /// </summary>
        /// <param name="roomId" type="string">
        /// The id of the room
        /// </param>
        public static ELVONORoom GetRoom(string roomId)
        {
            return ELVONOBridgeManager.GetRoom(roomId);
        }

        /// <summary>
        /// MarkActionsAsRead(string roomId, List<string> actionsId)
        /// Informs the backend about the last 'read' message of the logged in user in the given room.
        /// There can only be a successful attempt to update this as per the following rules:
        /// 1. When the method is called with a list of actions Ids, the id *latest in history* is used to update the user's last read actions in the room.
        /// 2. The supplied ids must have previously been 'read' successfully. There can be no action to update previously unread actions.
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="actionsId"></param>
        public static void MarkActionsAsRead(string roomId, List<string> actionsId)
        {
            ELVONOBridgeManager.MarkActionsAsRead(roomId, actionsId);
        }

        /// <summary>
        /// GetRooms(ELVONORoomType type)
        /// Returns the list of rooms of the given type.
        /// </summary>
        public static List<ELVONORoom> GetRooms(ELVONORoomType type)
        {
            return ELVONOBridgeManager.GetRooms(type);
        }

        /// <summary>
        /// GetRoomIds (ELVONORoomType type, ELVONORoomFilterList roomFilterList)
        /// Returns list of RoomIds for the queried ELVONORoomType and ELVONORoomFilterList
        /// </summary>
        public static List<string> GetRoomIds(ELVONORoomType type, ELVONORoomFilterList roomFilterList)
        {
            return ELVONOBridgeManager.GetRoomIds(type, roomFilterList);
        }

        /// <summary>
        /// CreateCustomActionSendRequest(string customData, string roomId)
        /// Creates an custom message action with the given message and room id.
        /// </summary>
        public static void CreateCustomActionSendRequest(string customData, string roomId, out IFIZZActionRequest request, out IFIZZCustomAction action)
        {
            ELVONOBridgeManager.CreateCustomActionSendRequest(customData, roomId, out request, out action);
        }

        /// <summary>
        /// ProcessCustomActionSendRequest(IFIZZActionRequest request)
        /// Tries to send a custom message action to a chat room.
        /// </summary>
        public static void ProcessCustomActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessCustomActionSendRequest(request, ack);
        }

        /// <summary>
        /// CreateStickerActionSendRequest(string stickerId, string roomId)
        /// Creates an sticker message action with the given sticker and room id.
        /// </summary>
        public static void CreateStickerActionSendRequest(string stickerId, string roomId, out IFIZZActionRequest request, out IFIZZStickerAction action)
        {
            ELVONOBridgeManager.CreateStickerActionSendRequest(stickerId, roomId, out request, out action);
        }

        /// <summary>
        /// ProcessStickerActionSendRequest(IFIZZActionRequest request)
        /// Tries to send a sticker message to a chat room.
        /// </summary>
        public static void ProcessStickerActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessStickerActionSendRequest(request, ack);
        }

        /// <summary>
        /// CreateChatMessageSendRequest(string message, string roomId)
        /// Creates an chat message action with the given message and room id.
        /// </summary>
        public static void CreateChatMessageSendRequest(string message, string roomId, out IFIZZActionRequest request, out IFIZZChatMessageAction action)
        {
            ELVONOBridgeManager.CreateChatMessageSendRequest(message, roomId, out request, out action);
        }

        /// <summary>
        /// Processes the chat message send request.
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="ack">Ack.</param>
        public static void ProcessChatMessageSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessChatMessageSendRequest(request, ack);
        }

        /// <summary>
        /// CreateKickUserRequest(string userId, string roomId)
        /// Creates an KickUser action with the given context
        /// </summary>
        public static void CreateKickUserRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZKickUserAction action)
        {
            ELVONOBridgeManager.CreateKickUserRequest(userId, roomId, out request, out action);
        }

        /// <summary>
        /// ProcessKickUserRequest(IFIZZActionRequest, Action<...>)
        /// Processes the request
        /// </summary>
        public static void ProcessKickUserRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessKickUserRequest(request, ack);
        }

        /// <summary>
        /// CreateLeaveRoomRequest(string, out IFIZZActionRequest, out IFIZZLeaveRoomAction)
        /// Creates a Leave Room Request
        /// </summary>
        /// <param name="roomId">The ID of the Room to leave</param>
        /// <param name="request"> LeaveRoomRequest</param>
        [Obsolete("Use CreateLeaveRoomRequest (string, out IFIZZLeaveRoomRequest)")]
        public static void CreateLeaveRoomRequest(string roomId, out IFIZZActionRequest request, out IFIZZLeaveRoomAction action)
        {
            ELVONOBridgeManager.CreateLeaveRoomRequest(roomId, out request, out action);
        }

        /// <summary>
        /// ProcessLeaveRoomRequest(IFIZZActionRequest, Action<...>)
        /// Leave Room Request
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="ack">Ack.</param>
        [Obsolete("Use ProcessLeaveRoomRequest (IFIZZLeaveRoomRequest, Action<IFIZZLeaveRoomRequest, ELVONOError>)")]
        public static void ProcessLeaveRoomRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessLeaveRoomRequest(request, ack);
        }

        /// <summary>
        /// CreateCancelRoomInviteRequest(string userId, string roomId)
        /// Creates an CancelRoomInvite action with the given context.
        /// </summary>
        public static void CreateCancelRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZCancelRoomInviteAction action)
        {
            ELVONOBridgeManager.CreateCancelRoomInviteRequest(userId, roomId, out request, out action);
        }

        /// <summary>
        /// Processes the cancel room invite request.
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="ack">Ack.</param>
        public static void ProcessCancelRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessCancelRoomInviteRequest(request, ack);
        }

        /// <summary>
        /// CreateSendRoomInviteRequest(string userId, string roomId)
        /// Creates an SendRoomInvite action with the given context.
        /// </summary>
        public static void CreateSendRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZRoomInviteAction action)
        {
            ELVONOBridgeManager.CreateSendRoomInviteRequest(userId, roomId, out request, out action);
        }

        /// <summary>
        /// Processes the send room invite request.
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="ack">Ack.</param>
        public static void ProcessSendRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessSendRoomInviteRequest(request, ack);
        }

        /// <summary>
        /// CreateUpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting roomSettings, string roomId)
        /// </summary>
        public static void CreateUpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting roomSettings, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            ELVONOBridgeManager.CreateUpdateRoomPrivacySettingsRequest(roomSettings, roomId, out request, out action);
        }

        /// <summary>
        /// CreateUpdateRoomNameRequest(string roomName, string roomId)
        /// </summary>
        public static void CreateUpdateRoomNameRequest(string roomName, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            ELVONOBridgeManager.CreateUpdateRoomNameRequest(roomName, roomId, out request, out action);
        }

        ///<summary>
        /// CreateUpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId)
        /// </summary>
        public static void CreateUpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            ELVONOBridgeManager.CreateUpdateRoomAvatarRequest(avatar, roomId, out request, out action);
        }

        ///<summary>
        /// CreateUpdateRoomUserLimitRequest(int userLimit, string roomId)
        /// </summary>
        public static void CreateUpdateRoomUserLimitRequest(int userLimit, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            ELVONOBridgeManager.CreateUpdateRoomUserLimitRequest(userLimit, roomId, out request, out action);
        }

        /// <summary>
        /// CreateUpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSettings, string roomId)
        /// </summary>
        public static void CreateUpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSettings, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action)
        {
            ELVONOBridgeManager.CreateUpdateRoomPasswordRequest(password, roomSettings, roomId, out request, out action);
        }

        /// <summary>
        /// ProcessUpdateRoomSettingsRequest(IFIZZActionRequest request)
        /// Processes an update to room settings based on a previously created request.
        /// The type of request will determine what update is sent to the server.
        /// </summary>
        public static void ProcessUpdateRoomSettingsRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        /// <summary>
        /// CreateJoinRoomRequest(string roomId)
        /// Creates a request to join the chat room with the identified roomId
        /// </summary>
        /// <param name="roomId">The room Id of the chat room to join</param>
        public static void CreateJoinRoomRequest(string roomId, out IFIZZJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateJoinRoomRequest(roomId, out request);
        }

        /// <summary>
        /// CreateJoinRoomRequest(string roomId, string password)
        /// Creates a request to join the chat room with the identified roomId and password
        /// </summary>
        /// <param name="roomId">The room Id of the chat room to join</param>
        /// <param name="password">The password of the chat room to join</param>
        public static void CreateJoinRoomRequest(string roomId, string password, out IFIZZJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateJoinRoomRequest(roomId, password, out request);
        }

        /// <summary>
        /// CreateJoinTransientRoomRequest(string roomId)
        /// Creates a request to join the user to a transient chat room with the identified roomId.
        /// </summary>
        public static void CreateJoinTransientRoomRequest(string roomId, out IFIZZJoinRoomRequest request)
        {
            ELVONOBridgeManager.CreateJoinTransientRoomRequest(roomId, out request);
        }

        /// <summary>
        /// ProcessJoinRoomRequest(IFIZZJoinRoomRequest request)
        /// Processes a request to join the user to a chat room previously created.
        /// </summary>
        public static void ProcessJoinRoomRequest(IFIZZJoinRoomRequest request, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessJoinRoomRequest(request, ack);
        }

        /// <summary>
        /// CreateLeaveRoomRequest(string roomId)
        /// Creates a request for the logged in user to leave the room identified
        /// </summary>
        public static void CreateLeaveRoomRequest(string roomId, out IFIZZLeaveRoomRequest request)
        {
            ELVONOBridgeManager.CreateLeaveRoomRequest(roomId, out request);
        }

        /// <summary>
        /// ProcessLeaveRoomRequest(IFIZZLeaveRoomRequest request)
        /// Processes a request previously created with CreateLeaveRoomRequest
        /// </summary>
        public static void ProcessLeaveRoomRequest(IFIZZLeaveRoomRequest request, Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessLeaveRoomRequest(request, ack);
        }

        /// <summary>
        /// Returns the list of available avatars.
        /// </summary>
        public static List<ELVONOAvatarInfo> GetAvatarList()
        {
            return ELVONOBridgeManager.GetAvatarsList();
        }

        /// <summary>
        /// CreateUpdateProfileNickRequest(string nick)
        /// Creates a request to update the logged in user's nickname.
        /// </summary>
        public static void CreateUpdateProfileNickRequest(string nick, out IFIZZUpdateProfileRequest request)
        {
            ELVONOBridgeManager.CreateUpdateProfileNickRequest(nick, out request);
        }

        /// <summary>
        /// CreateUpdateProfileMoodRequest(string mood)
        /// Creates a request to update the logged in user's status message.
        /// </summary>
        public static void CreateUpdateProfileMoodRequest(string mood, out IFIZZUpdateProfileRequest request)
        {
            ELVONOBridgeManager.CreateUpdateProfileMoodRequest(mood, out request);
        }

        /// <summary>
        /// CreateUpdateProfileAvatarRequest(ELVONOAvatarInfo avatar)
        /// Creates a request to update the logged in user's avatar
        /// </summary>
        public static void CreateUpdateProfileAvatarRequest(ELVONOAvatarInfo avatar, out IFIZZUpdateProfileRequest request)
        {
            ELVONOBridgeManager.CreateUpdateProfileAvatarRequest(avatar, out request);
        }

        /// <summary>
        /// ProcessUpdateProfileRequest(IFIZZUpdateProfileRequest request)
        /// Processes a request created with matching methods from SDK.
        /// </summary>
        public static void ProcessUpdateProfileRequest(IFIZZUpdateProfileRequest request, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessUpdateProfileRequest(request, ack);
        }

        /// <summary>
        /// CreateDeleteRoomRequest(string roomId)
        /// Creates a request to delete a room which was created by the logged in user.
        /// </summary>
        public static void CreateDeleteRoomRequest(string roomId, out IFIZZDeleteRoomRequest request)
        {
            ELVONOBridgeManager.CreateDeleteRoomRequest(roomId, out request);
        }

        /// <summary>
        /// ProcessDeleteRoomRequest(IFIZZDeleteRoomRequest request)
        /// Processes a previously created request to delete a room.
        /// </summary>
        public static void ProcessDeleteRoomRequest(IFIZZDeleteRoomRequest request, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessDeleteRoomRequest(request, ack);
        }

        /// <summary>
        /// CreateSendFriendRequest(string userId)
        /// Creates a request to send a friend invitation to the user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user for whom to send the friend request</param>
        public static void CreateSendFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateSendFriendRequest(userId, out request);
        }

        /// <summary>
        /// CreateAcceptFriendRequest(string userId)
        /// Creates a request to accept a friend invitation from the user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user for whom to accept the friend request</param>
        public static void CreateAcceptFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateAcceptFriendRequest(userId, out request);
        }

        /// <summary>
        /// CreateRejectFriendRequest(string userId)
        /// Creates a request to reject a friend invitation from the user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user for whom to reject the friend request</param>
        public static void CreateRejectFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateRejectFriendRequest(userId, out request);
        }

        /// <summary>
        /// CreateCancelFriendRequest(string userId)
        /// Creates a request to cancel a sent friend invitation to the user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user for whom to cancel the friend request</param>
        public static void CreateCancelFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateCancelFriendRequest(userId, out request);
        }

        /// <summary>
        /// CreateUnFriendUserRequest(string userId)
        /// Creates a request to unfriend the user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user whom to unfriend</param>
        public static void CreateUnFriendUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateUnFriendUserRequest(userId, out request);
        }

        /// <summary>
        /// CreateAddFavouriteFriendRequest(string userId)
        /// Creates a request to add as favourite the friend user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user whom to add as favourite</param>
        public static void CreateAddFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateAddFavouriteFriendRequest(userId, out request);
        }

        /// <summary>
        /// CreateRemoveFavouriteFriendRequest(string userId)
        /// Creates a request to remove as favourite the friend user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user whom to remove as favourite</param>
        public static void CreateRemoveFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateRemoveFavouriteFriendRequest(userId, out request);
        }

        /// <summary>
        /// CreateFollowUserRequest(string userId)
        /// Creates a request to follow the user with the identified userId.
        /// </summary>
        /// <param name="userId">The user Id of the user to follow</param>
        public static void CreateFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateFollowUserRequest(userId, out request);
        }

        /// <summary>
        /// CreateUnFollowUserRequest(string userId)
        /// Creates a request to unfollow the user with the identified userId.
        /// </summary>
        /// <param name="userId">The userId of the user to unfollow</param>
        public static void CreateUnFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateUnFollowUserRequest(userId, out request);
        }

        /// <summary>
        /// CreateBlockUserRequest(string userId)
        /// Creates a request to block the user with the identified userId.
        /// </summary>
        /// <param name="userId">The userId of the user to block</param>
        public static void CreateBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateBlockUserRequest(userId, out request);
        }

        /// <summary>
        /// CreateUnBlockUserRequest(string userId)
        /// Creates a request to unblock the user with the identified userId.
        /// </summary>
        /// <param name="userId">The userId of the user to unblock</param>
        public static void CreateUnBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            ELVONOBridgeManager.CreateUnBlockUserRequest(userId, out request);
        }

        /// <summary>
        /// ProcessChangeRelationshipRequest(IFIZZChangeRelationshipRequest request)
        /// Processes a request to change the relationship of the logged in user with other users.
        /// </summary>
        public static void ProcessChangeRelationshipRequest(IFIZZChangeRelationshipRequest request, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessChangeRelationshipRequest(request, ack);
        }

        /// <summary>
        /// GetRelationshipList(relationshipListType)
        /// Returns the list of relationshipListType for the logged in user.
        /// This method returns relationship for the logged in user ONLY.
        /// Use this method to check relationship between the logged in user and another users only.
        /// </summary>
        public static ELVONORelationshipList GetRelationshipList(ELVONORelationshipListType type)
        {
            return ELVONOBridgeManager.GetRelationshipList(type);
        }

        /// <summary>
        /// IsUserInRelationshipList(userId, type)
        /// Returns true if the user is found in the queried relationship type list.
        /// </summary>
        public static bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type)
        {
            return ELVONOBridgeManager.IsUserInRelationshipList(userId, type);
        }

        /// <summary>
        /// GetMyProfile()
        /// Returns the profile of the user for whom this ElvoNo instance has been created and which represents the logged in user.
        /// </summary>
        public static ELVONOUserProfile GetMyProfile()
        {
            return ELVONOBridgeManager.GetMyProfile();
        }

        /// <summary>
        /// GetProfile(string profileId)
        /// Returns the profile of the user with the identified userId.
        /// </summary>
        public static ELVONOUserProfile GetProfile(string profileId)
        {
            return ELVONOBridgeManager.GetProfileById(profileId);
        }

        /// <summary>
        /// FetchRoomHistory(string)
        /// Returns if able to fetch or not
        /// </summary>
        public static bool FetchRoomHistory(string roomId)
        {
            return ELVONOBridgeManager.FetchRoomHistory(roomId);
        }

        /// <summary>
        /// CreateFetchUserProfilesRequest(List<string>)
        /// Creates the fetch user profile request
        /// </summary>
        public static void CreateFetchUserProfilesRequest(List<string> userIds, out IFIZZFetchUserProfilesRequest request)
        {
            ELVONOBridgeManager.CreateFetchUserProfilesRequest(userIds, out request);
        }

        /// <summary>
        /// ProcessFetchUserProfilesRequest(IFIZZFetchUserProfilesRequest request)
        /// Fetches the profiles of any given ElvoNo user id even if that user is
        /// not friend with the logged in user.
        /// </summary>
        public static void ProcessFetchUserProfilesRequest(IFIZZFetchUserProfilesRequest request, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack)
        {
            ELVONOBridgeManager.ProcessFetchUserProfilesRequest(request, ack);
        }

        /// <summary>
        /// FetchElvonoStatus(Action<ELVONOStatus, ELVONOError>)
        /// Returns the status of the Elvono service
        /// </summary>
        public static void FetchElvonoStatus(Action<ELVONOStatus, ELVONOError> ack)
        {
            ELVONOBridgeManager.FetchElvonoStatus(ack);
        }

        /// <summary>
        /// GetStickerPacks()
        /// Returns List<IFIZZStickerPackItem> stickerPack
        /// </summary>
        public static List<IFIZZStickerPackItem> GetStickerPacks()
        {
            return ELVONOBridgeManager.GetStickerPacks();
        }

        /// <summary>
        /// FetchStickers(string packId, Action<List<IFIZZSticker>, ELVONOError> ack)
        /// </summary>
        public static void FetchStickers(string packId, Action<List<IFIZZSticker>, ELVONOError> ack)
        {
            ELVONOBridgeManager.FetchStickers(packId, ack);
        }

        /// <summary>
        /// GetSticker(string stickerId)
        /// Gets a sticker object associated with a stickerId
        /// </summary>
        public static IFIZZSticker GetSticker(string stickerId)
        {
            return ELVONOBridgeManager.GetSticker(stickerId);
        }

        /// <summary>
        /// ClearDB()
        /// </summary>
        public static void ClearDB()
        {
            ELVONOBridgeManager.ClearDB();
        }

        /// <summary>
        /// Shutdown()
        /// Asynchronous attempt to shut down the SDK gracefully by disconnecting from the server and cleaning up SDK resources.
        /// </summary>
        public static bool Shutdown()
        {
            return ELVONOBridgeManager.Shutdown();
        }
    }
}
