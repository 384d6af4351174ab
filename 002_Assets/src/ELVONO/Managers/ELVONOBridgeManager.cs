/*
 * Exposes the chat SDK's operations as static methods that forward to the ELVONOBridge singleton
 * and turn its replies into model objects. Queries get a JSON string back from the bridge and
 * parse it with FIZZJSONParser into a JSONClass or JSONArray. Each object is then wrapped in an
 * *Impl model, while flags and plain strings pass through unchanged. Most operations come in
 * pairs: a Create method asks the bridge to describe a request as JSON and hands back a request
 * object through an out parameter, and the matching Process method gives that object back to the
 * bridge with a callback that later receives the result and an ELVONOError. The class keeps no
 * state of its own, so what it returns reflects the bridge at the moment of the call.
 */
using System;
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Bridge;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Requests;
using ELVONO.Requests.Impl;
using ELVONO.Utils;

namespace ELVONO.Managers
{
    /// <summary>
    /// Every member is static and reads or changes state only through ELVONOBridge.Instance, so
    /// callers never need an instance of this class.
    /// </summary>
    internal class ELVONOBridgeManager
    {
        /// <summary>
        /// There is nothing to set up, because an instance has no fields and adds nothing beyond
        /// the static members.
        /// </summary>
        public ELVONOBridgeManager()
        {
        }

        public static void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack)
        {
            // The explicit cast lets only a FIZZSDKConfigImpl through. Any other runtime type
            // throws InvalidCastException here, before the bridge sees anything, while a null
            // config passes through as null.
            var configImpl = (FIZZSDKConfigImpl)config;
            // Completion or failure is reported later through ack, not by a return value.
            ELVONOBridge.Instance.Initialize(configImpl, ack);
        }

        public static void SetLogLevel(ELVONOLogLevel logLevel)
        {
            // The level is set in two places, the managed logger and the bridge, so both sides
            // filter messages the same way. Setting only one would leave them out of step.
            ELVONOLogger.SetLogLevel(logLevel);
            ELVONOBridge.Instance.SetLogLevel(logLevel);
        }

        public static bool Shutdown()
        {
            // The bridge's own result is returned as is; this class has nothing of its own to tear
            // down.
            return ELVONOBridge.Instance.Shutdown();
        }

        public static ELVONOInitializationState GetInitializationState()
        {
            // The state is asked afresh from the bridge on each call, with nothing cached here.
            return ELVONOBridge.Instance.GetInitializationState();
        }

        public static bool IsConnected()
        {
            // Like the other flag queries, this passes the bridge's answer straight through.
            return ELVONOBridge.Instance.IsConnected();
        }

        public static List<ELVONORoom> GetRooms()
        {

            // The list starts empty, so the caller gets a list and never null, even when the
            // bridge reports no rooms.
            var rooms = new List<ELVONORoom>();
            var jsonStr = ELVONOBridge.Instance.GetRooms();
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            // Both a null parse result and an empty array skip the loop and leave the empty list
            // in place.
            if (jsonArr != null && jsonArr.Count != 0)
            {
                foreach (JSONNode json in jsonArr)
                {
                    // Each array element is read as an object through AsObject and wrapped as a
                    // room, one room per element in array order.
                    ELVONORoom room = ELVONORoomImpl.Create(json.AsObject);
                    rooms.Add(room);
                }
            }

            return rooms;
        }

        public static string GetUserId()
        {
            return ELVONOBridge.Instance.GetUserId();
        }

        public static string GetUserMood()
        {
            return ELVONOBridge.Instance.GetUserMood();
        }

        public static string GetUserNick()
        {
            return ELVONOBridge.Instance.GetUserNick();
        }

        public static bool IsAnonymousUser()
        {
            // This and the privileged-user check are answered by the bridge for the current user,
            // with no parsing step.
            return ELVONOBridge.Instance.IsAnonymousUser();
        }

        public static bool IsPrivilegedUser()
        {
            return ELVONOBridge.Instance.IsPrivilegedUser();
        }

        public static ELVONOAppMeta GetAppMeta()
        {
            var jsonStr = ELVONOBridge.Instance.GetAppMeta();
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // The parsed JSON object is handed straight to ELVONOAppMetaImpl.Create to build the
            // metadata model.
            return ELVONOAppMetaImpl.Create(json);
        }

        public static bool IsAutoTranslationEnabled()
        {
            // This reads the current setting; SetAutoTranslation below changes it.
            return ELVONOBridge.Instance.IsAutoTranslationEnabled();
        }

        public static void SetAutoTranslation(bool autoTranslate, Action<ELVONOError> ack)
        {
            // The bridge applies the switch, and ack reports the outcome as an ELVONOError value.
            ELVONOBridge.Instance.SetAutoTranslation(autoTranslate, ack);
        }

        public static bool IsTranslatableChatMessageAction(IFIZZChatMessageAction message)
        {
            return ELVONOBridge.Instance.IsTranslatableChatMessageAction(message);
        }

        public static void CreateTranslateMessageRequest(IFIZZChatMessageAction message, out IFIZZActionRequest request)
        {
            // Translation follows the Create/Process pattern. This builds the request from the
            // bridge's JSON for the given message, and ProcessTranslateMessageRequest must then be
            // called with it to run the translation.
            var jsonStr = ELVONOBridge.Instance.CreateTranslateMessageRequest(message);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOActionRequestImpl.Create(json);
        }

        public static void ProcessTranslateMessageRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            // ack receives the same request, the resulting chat message action and an error value.
            ELVONOBridge.Instance.ProcessTranslateMessageRequest(request, ack);
        }

        public static ELVONOLanguage GetChatLanguage()
        {
            var jsonStr = ELVONOBridge.Instance.GetChatLanguage();
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // The current chat language comes back as one JSON object and is wrapped as an
            // ELVONOLanguage.
            return ELVONOLanguageImpl.Create(json);
        }

        public static List<ELVONOLanguage> GetSupportedChatLanguages()
        {
            var jsonStr = ELVONOBridge.Instance.GetSupportedChatLanguages();
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            // Like GetRooms, this returns an empty list rather than null when the parse yields
            // nothing.
            List<ELVONOLanguage> langs = new List<ELVONOLanguage>();
            if (jsonArr != null && jsonArr.Count != 0)
            {
                foreach (var json in jsonArr)
                {
                    // Each element is cast straight to JSONClass, so the bridge is expected to
                    // send an array of objects.
                    ELVONOLanguage lang = ELVONOLanguageImpl.Create((JSONClass)json);
                    langs.Add(lang);
                }
            }
            return langs;
        }

        public static void UpdateChatLanguage(ELVONOLanguage elvonoLang)
        {
            // Only the language's enum value crosses the bridge, as an int. For example, a
            // LangType whose underlying value is 5 is sent as 5, and the rest of the
            // ELVONOLanguage object is not used.
            ELVONOBridge.Instance.UpdateChatLanguage((int)elvonoLang.LangType);
        }

        public static void CreateSearchRequest(string name, ELVONOSearchType type, out IFIZZSearchRequest request)
        {
            // This overload sends no page size to the bridge; the other overload passes pageSize
            // through unchanged.
            var jsonStr = ELVONOBridge.Instance.CreateSearchRequest(name, type);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOSearchRequestImpl.Create(json);
        }

        public static void CreateSearchRequest(string name, ELVONOSearchType type, int pageSize, out IFIZZSearchRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateSearchRequest(name, type, pageSize);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // Both overloads produce an ELVONOSearchRequestImpl, so either result can go to
            // ProcessSearchRequest and SearchNextPage.
            request = ELVONOSearchRequestImpl.Create(json);
        }

        public static void ProcessSearchRequest(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            // This runs a search built by a CreateSearchRequest overload; ack gets the request
            // back along with the error value.
            ELVONOBridge.Instance.ProcessSearchRequest(request, ack);
        }

        public static void SearchNextPage(IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            // It takes an existing search request instead of building a new one, so the same
            // object is passed again for each further page.
            ELVONOBridge.Instance.SearchNextPage(request, ack);
        }

        public static void CreateAcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo, out IFIZZUpdatePendingJoinRoomRequest request)
        {
            // Accept and reject both build ELVONOUpdatePendingJoinRoomRequestImpl from the
            // bridge's JSON. Which decision the request carries is fixed by which bridge call
            // produced it.
            var jsonStr = ELVONOBridge.Instance.CreateAcceptPendingJoinRoomRequest(pendingJoinRoomRequestInfo);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdatePendingJoinRoomRequestImpl.Create(json);
        }

        public static void CreateRejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequestInfo, out IFIZZUpdatePendingJoinRoomRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateRejectPendingJoinRoomRequest(pendingJoinRoomRequestInfo);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdatePendingJoinRoomRequestImpl.Create(json);
        }

        public static void ProcessPendingJoinRoomRequest(IFIZZUpdatePendingJoinRoomRequest request, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            // This is the single process step for both accepted and rejected pending join
            // requests.
            ELVONOBridge.Instance.ProcessPendingJoinRoomRequest(request, ack);
        }

        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList(string roomId)
        {
            // This is the room-scoped variant; the parameterless overload below asks the bridge
            // for the list without a room id.
            var jsonStr = ELVONOBridge.Instance.GetPendingJoinRoomRequestInfoList(roomId);
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            List<ELVONOPendingJoinRoomRequestInfo> reqInfos = new List<ELVONOPendingJoinRoomRequestInfo>();
            if (jsonArr != null && jsonArr.Count != 0)
            {
                // The typed foreach casts every element to JSONClass, so each element must be a
                // JSON object.
                foreach (JSONClass json in jsonArr)
                {
                    ELVONOPendingJoinRoomRequestInfo reqInfo = ELVONOPendingJoinRoomRequestInfoImpl.Create(json);
                    reqInfos.Add(reqInfo);
                }
            }
            return reqInfos;
        }

        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList()
        {
            // The parsing is the same as in the room-scoped overload; only the bridge call
            // differs.
            var jsonStr = ELVONOBridge.Instance.GetPendingJoinRoomRequestInfoList();
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            List<ELVONOPendingJoinRoomRequestInfo> reqInfos = new List<ELVONOPendingJoinRoomRequestInfo>();
            if (jsonArr != null && jsonArr.Count != 0)
            {
                foreach (JSONClass json in jsonArr)
                {
                    ELVONOPendingJoinRoomRequestInfo reqInfo = ELVONOPendingJoinRoomRequestInfoImpl.Create(json);
                    reqInfos.Add(reqInfo);
                }
            }
            return reqInfos;
        }

        public static void CreateRejectJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            // Rejecting an invite, cancelling a join request and accepting an invite all produce
            // ELVONOUpdateJoinRoomRequestImpl, and all of them go through
            // ProcessUpdateJoinRoomRequest.
            var jsonStr = ELVONOBridge.Instance.CreateRejectJoinRoomInviteRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdateJoinRoomRequestImpl.Create(json);
        }

        public static void CreateCancelJoinRoomRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateCancelJoinRoomRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdateJoinRoomRequestImpl.Create(json);
        }

        public static void CreateAcceptJoinRoomInviteRequest(string roomId, out IFIZZUpdateJoinRoomRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateAcceptJoinRoomInviteRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdateJoinRoomRequestImpl.Create(json);
        }

        public static void ProcessUpdateJoinRoomRequest(IFIZZUpdateJoinRoomRequest request, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            // ack receives the request it was given, so one callback can tell accept, reject and
            // cancel apart by the request object.
            ELVONOBridge.Instance.ProcessUpdateJoinRoomRequest(request, ack);
        }

        public static void CreateChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings, List<string> memberList, string password, ELVONOAvatarInfo avatar, int userLimit, out IFIZZCreateRoomRequest request)
        {
            // All creation arguments, including the member list, password, avatar and user limit,
            // are passed to the bridge untouched, and the bridge returns the full request as JSON.
            var jsonStr = ELVONOBridge.Instance.CreateChatRoomCreationRequest(roomName, settings, memberList, password, avatar, userLimit);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOCreateRoomRequestImpl.Create(json);
        }

        public static void CreatePrivateChatRoomCreationRequest(string userId, out IFIZZCreateRoomRequest request)
        {
            // A one-to-one room with userId uses the same request type, so
            // ProcessChatRoomCreationRequest handles both kinds of room creation.
            var jsonStr = ELVONOBridge.Instance.CreatePrivateChatRoomCreationRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOCreateRoomRequestImpl.Create(json);
        }

        public static void ProcessChatRoomCreationRequest(IFIZZCreateRoomRequest request, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            // This runs either kind of creation request; the outcome reaches the caller only
            // through ack.
            ELVONOBridge.Instance.ProcessChatRoomCreationRequest(request, ack);
        }

        public static ELVONORoom GetPrivateChatRoom(string otherUserId)
        {
            var jsonStr = ELVONOBridge.Instance.GetPrivateChatRoom(otherUserId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // The result stays null when the parser returns no object, so callers must handle a
            // missing private room.
            ELVONORoom room = null;
            if (json != null)
            {
                room = ELVONORoomImpl.Create(json);
            }

            return room;
        }

        public static string GetPrivateChatRoomPartnerUserId(ELVONORoom elvonoPrivateRoom)
        {
            // The room object itself is passed to the bridge, not its id.
            return ELVONOBridge.Instance.GetPrivateChatRoomPartnerUserId(elvonoPrivateRoom);
        }

        public static ELVONORoom GetRoom(string roomId)
        {
            var jsonStr = ELVONOBridge.Instance.GetRoom(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            ELVONORoom room = null;
            // The method returns null instead of a room when the bridge's reply parses to no
            // object.
            if (json != null)
            {
                room = ELVONORoomImpl.Create(json);
            }
            return room;
        }

        public static List<ELVONORoom> GetRooms(ELVONORoomType type)
        {
            var jsonStr = ELVONOBridge.Instance.GetRooms(type);
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            var rooms = new List<ELVONORoom>();
            // Each element is read through AsObject and wrapped as a room of the requested type,
            // in array order.
            foreach (JSONNode json in jsonArr)
            {
                ELVONORoom room = ELVONORoomImpl.Create(json.AsObject);
                rooms.Add(room);
            }
            return rooms;
        }

        public static List<string> GetRoomIds(ELVONORoomType type, ELVONORoomFilterList roomFilterList)
        {
            // A null filter list is replaced by a freshly created default list, so the conversion
            // loop below always has a list to read.
            if (roomFilterList == null)
            {
                roomFilterList = ELVONORoomFilterList.Create();
            }
            var roomFilters = roomFilterList.GetRoomFilterList();
            List<int> filterInts = new List<int>();
            foreach (var filter in roomFilters)
            {
                // Filters are enum values and cross the bridge as plain ints. A filter whose enum
                // value is 2 is sent as 2, and two filters with values 1 and 3 become the JSON
                // array [1,3].
                filterInts.Add((int)filter);
            }
            var filters = FIZZJSONParser.ConvertIntListToJsonArray(filterInts);

            var jsonStr = ELVONOBridge.Instance.GetRoomIds(type, filters);
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            // The bridge answers with a JSON array of ids, which is converted into a List<string>.
            return FIZZJSONParser.ConvertJsonArrayToStringArrayList(jsonArr);
        }

        public static List<IFIZZAction> GetActionsList(string roomId)
        {
            var jsonStr = ELVONOBridge.Instance.GetActionsList(roomId);
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            var elvonoActionList = new List<IFIZZAction>();
            // Each element must be a JSON object. FIZZJSONParser.CreateELVONOAction builds the
            // action from it, and the bridge's order is kept.
            foreach (JSONClass json in jsonArr)
            {
                elvonoActionList.Add(FIZZJSONParser.CreateELVONOAction(json));
            }
            return elvonoActionList;
        }

        public static List<ELVONOUserInRoom> GetMemberList(string roomId)
        {
            var jsonStr = ELVONOBridge.Instance.GetMemberList(roomId);
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            List<ELVONOUserInRoom> members = new List<ELVONOUserInRoom>();
            foreach (JSONClass json in jsonArr)
            {
                // The Create result is cast to ELVONOUserInRoom before it is added.
                members.Add((ELVONOUserInRoom)ELVONOUserInRoomImpl.Create(json));
            }
            return members;
        }

        public static IFIZZAction GetLatestAction(string roomId)
        {
            var jsonStr = ELVONOBridge.Instance.GetLatestAction(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // This uses the same action factory as GetActionsList, applied to a single JSON object
            // instead of an array.
            IFIZZAction action = FIZZJSONParser.CreateELVONOAction(json);
            return action;
        }

        public static bool IsUnreadActionsExist(string roomId)
        {
            // The bridge answers for one room. MarkActionsAsRead below marks actions by room id
            // plus a list of action ids.
            return ELVONOBridge.Instance.IsUnreadActionsExist(roomId);
        }

        public static void MarkActionsAsRead(string roomId, List<string> actionIds)
        {
            ELVONOBridge.Instance.MarkActionsAsRead(roomId, actionIds);
        }

        public static void Purge(string roomId)
        {
            // Purge acts on one room by id; what it removes is decided by the bridge.
            ELVONOBridge.Instance.Purge(roomId);
        }

        public static void CreateCustomActionSendRequest(string customData, string roomId, out IFIZZActionRequest request, out IFIZZCustomAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateCustomActionSendRequest(customData, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            // Send requests for actions produce two outputs: the request built from the bridge's
            // JSON and, as model, that request's own Action cast to the specific action interface.
            // The cast throws InvalidCastException if the bridge describes a different kind of
            // action.
            model = (IFIZZCustomAction)request.Action;
        }

        public static void ProcessCustomActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
        {
            // ack receives the request, the custom action and the error value, so the caller can
            // match the reply to what it created.
            ELVONOBridge.Instance.ProcessCustomActionSendRequest(request, ack);
        }

        public static void CreateStickerActionSendRequest(string stickerId, string roomId, out IFIZZActionRequest request, out IFIZZStickerAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateStickerActionSendRequest(stickerId, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            // This has the same two-output shape as the custom action, with model being
            // request.Action viewed as an IFIZZStickerAction.
            model = (IFIZZStickerAction)request.Action;
        }

        public static void ProcessStickerActionSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessStickerActionSendRequest(request, ack);
        }

        public static void CreateChatMessageSendRequest(string message, string roomId, out IFIZZActionRequest request, out IFIZZChatMessageAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateChatMessageSendRequest(message, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            // The model is the action inside the request. The request, not the model, is what
            // ProcessChatMessageSendRequest takes.
            model = (IFIZZChatMessageAction)request.Action;
        }

        public static void ProcessChatMessageSendRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            // The callback gets the request, its chat message action and an error value.
            ELVONOBridge.Instance.ProcessChatMessageSendRequest(request, ack);
        }

        public static void CreateKickUserRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZKickUserAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateKickUserRequest(userId, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            // Kicking a user is built as an action request in the room rather than as a separate
            // request type, so it returns an action request plus an IFIZZKickUserAction model.
            model = (IFIZZKickUserAction)request.Action;
        }

        public static void ProcessKickUserRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessKickUserRequest(request, ack);
        }

        public static void CreateLeaveRoomRequest(string roomId, out IFIZZActionRequest request, out IFIZZLeaveRoomAction model)
        {
            // This overload goes through the bridge's CreateLeaveRoomActionRequest and yields an
            // action request plus a leave action. The overload further down, with an
            // IFIZZLeaveRoomRequest out parameter, calls the bridge's CreateLeaveRoomRequest
            // instead, and the compiler picks between them by the out parameter types.
            var jsonStr = ELVONOBridge.Instance.CreateLeaveRoomActionRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZLeaveRoomAction)request.Action;
        }

        public static void ProcessLeaveRoomRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
        {
            // This pairs with the action form of CreateLeaveRoomRequest and calls the bridge's
            // ProcessLeaveRoomActionRequest. The other ProcessLeaveRoomRequest overload takes an
            // IFIZZLeaveRoomRequest.
            ELVONOBridge.Instance.ProcessLeaveRoomActionRequest(request, ack);
        }

        public static void CreateCancelRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZCancelRoomInviteAction model)
        {
            // Cancelling and sending room invites both take the user id first and the room id
            // second, and both pass them to the bridge in that order.
            var jsonStr = ELVONOBridge.Instance.CreateCancelRoomInviteRequest(userId, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZCancelRoomInviteAction)request.Action;
        }

        public static void ProcessCancelRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessCancelRoomInviteRequest(request, ack);
        }

        public static void CreateSendRoomInviteRequest(string userId, string roomId, out IFIZZActionRequest request, out IFIZZRoomInviteAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateSendRoomInviteRequest(userId, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZRoomInviteAction)request.Action;
        }

        public static void ProcessSendRoomInviteRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessSendRoomInviteRequest(request, ack);
        }

        public static void CreateUpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting setting, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction model)
        {
            // Privacy, name, avatar, user limit and password updates each build an action request
            // whose model is an IFIZZRoomSettingsAction. All of them are run by
            // ProcessUpdateRoomSettingsRequest.
            var jsonStr = ELVONOBridge.Instance.CreateUpdateRoomPrivacySettingsRequest(setting, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZRoomSettingsAction)request.Action;
        }

        public static void CreateUpdateRoomNameRequest(string name, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUpdateRoomNameRequest(name, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZRoomSettingsAction)request.Action;
        }

        public static void CreateUpdateRoomAvatarRequest(ELVONOAvatarInfo avatarInfo, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUpdateRoomAvatarRequest(avatarInfo, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZRoomSettingsAction)request.Action;
        }

        public static void CreateUpdateRoomUserLimitRequest(int newLimit, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction model)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUpdateRoomUserLimitRequest(newLimit, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZRoomSettingsAction)request.Action;
        }

        public static void CreateUpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSetting, string roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction model)
        {
            // Password changes also take a privacy setting, which goes to the bridge along with
            // the password and room id.
            var jsonStr = ELVONOBridge.Instance.CreateUpdateRoomPasswordRequest(password, roomSetting, roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            request = ELVONOActionRequestImpl.Create(json);
            model = (IFIZZRoomSettingsAction)request.Action;
        }

        public static void ProcessUpdateRoomSettingsRequest(IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            // This is the one process step for every room settings change above, whatever the
            // Create method that built the request.
            ELVONOBridge.Instance.ProcessUpdateRoomSettingsRequest(request, ack);
        }

        // Join Room
        public static void CreateJoinRoomRequest(string roomId, out IFIZZJoinRoomRequest request)
        {
            // This is the join without a password.
            var jsonStr = ELVONOBridge.Instance.CreateJoinRoomRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOJoinRoomRequestImpl.Create(json);
        }

        public static void CreateJoinRoomRequest(string roomId, string password, out IFIZZJoinRoomRequest request)
        {
            // This overload carries a password, which is passed to the bridge as given.
            var jsonStr = ELVONOBridge.Instance.CreateJoinRoomRequest(roomId, password);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOJoinRoomRequestImpl.Create(json);
        }

        public static void CreateJoinTransientRoomRequest(string roomId, out IFIZZJoinRoomRequest request)
        {
            // Transient joins produce the same IFIZZJoinRoomRequest type, so
            // ProcessJoinRoomRequest runs all three join variants.
            var jsonStr = ELVONOBridge.Instance.CreateJoinTransientRoomRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOJoinRoomRequestImpl.Create(json);
        }

        public static void ProcessJoinRoomRequest(IFIZZJoinRoomRequest request, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // ack receives the join request it was given together with the error value.
            ELVONOBridge.Instance.ProcessJoinRoomRequest(request, ack);
        }

        public static void CreateLeaveRoomRequest(string roomId, out IFIZZLeaveRoomRequest request)
        {
            // This leave is request-based, unlike the action-based overload above. It is run by
            // the ProcessLeaveRoomRequest overload that takes an IFIZZLeaveRoomRequest.
            var jsonStr = ELVONOBridge.Instance.CreateLeaveRoomRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOLeaveRoomRequestImpl.Create(json);
        }

        public static void ProcessLeaveRoomRequest(IFIZZLeaveRoomRequest request, Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessLeaveRoomRequest(request, ack);
        }

        public static List<ELVONOAvatarInfo> GetAvatarsList()
        {
            var jsonStr = ELVONOBridge.Instance.GetAvatarsList();
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            List<ELVONOAvatarInfo> avatars = new List<ELVONOAvatarInfo>();
            foreach (JSONNode node in jsonArr)
            {
                // Each array element is read through AsObject and wrapped as an
                // ELVONOAvatarInfoImpl, which is stored in the list as ELVONOAvatarInfo.
                ELVONOAvatarInfoImpl avatar = ELVONOAvatarInfoImpl.Create(node.AsObject);
                avatars.Add(avatar);
            }
            return avatars;
        }

        public static void CreateUpdateProfileNickRequest(string nick, out IFIZZUpdateProfileRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUpdateProfileNickRequest(nick);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // Nick, mood and avatar changes each come from their own Create method. Each method
            // yields a separate ELVONOUpdateProfileRequestImpl that is passed to
            // ProcessUpdateProfileRequest.
            request = ELVONOUpdateProfileRequestImpl.Create(json);
        }

        public static void CreateUpdateProfileMoodRequest(string mood, out IFIZZUpdateProfileRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUpdateProfileMoodRequest(mood);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdateProfileRequestImpl.Create(json);
        }

        public static void CreateUpdateProfileAvatarRequest(ELVONOAvatarInfo avatar, out IFIZZUpdateProfileRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUpdateProfileAvatarRequest(avatar);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOUpdateProfileRequestImpl.Create(json);
        }

        public static void ProcessUpdateProfileRequest(IFIZZUpdateProfileRequest request, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            // This is the single process step for all three profile change requests.
            ELVONOBridge.Instance.ProcessUpdateProfileRequest(request, ack);
        }

        public static void CreateDeleteRoomRequest(string roomId, out IFIZZDeleteRoomRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateDeleteRoomRequest(roomId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);

            // The delete request is built from the bridge's JSON for the room id and only takes
            // effect once passed to ProcessDeleteRoomRequest.
            request = ELVONODeleteRoomRequestImpl.Create(json);
        }

        public static void ProcessDeleteRoomRequest(IFIZZDeleteRoomRequest request, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessDeleteRoomRequest(request, ack);
        }

        public static void CreateSendFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateSendFriendRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // Every relationship change from here down, from friend requests through favourites
            // and following to blocking, builds an ELVONOChangeRelationshipRequestImpl from the
            // bridge's JSON for one user id.
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateAcceptFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateAcceptFriendRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateRejectFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateRejectFriendRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateCancelFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateCancelFriendRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateUnFriendUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUnFriendUserRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateAddFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateAddFavouriteFriendRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateRemoveFavouriteFriendRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateRemoveFavouriteFriendRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateFollowUserRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateUnFollowUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUnFollowUserRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateBlockUserRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void CreateUnBlockUserRequest(string userId, out IFIZZChangeRelationshipRequest request)
        {
            var jsonStr = ELVONOBridge.Instance.CreateUnBlockUserRequest(userId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOChangeRelationshipRequestImpl.Create(json);
        }

        public static void ProcessChangeRelationshipRequest(IFIZZChangeRelationshipRequest request, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            // This runs any of the relationship requests above, and ack receives the request plus
            // the error value.
            ELVONOBridge.Instance.ProcessChangeRelationshipRequest(request, ack);
        }

        public static ELVONORelationshipList GetRelationshipList(ELVONORelationshipListType type)
        {
            var jsonStr = ELVONOBridge.Instance.GetRelationshipList(type);
            // The list type selects which relationship list the bridge returns as one JSON object.
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            return ELVONORelationshipListImpl.Create(json);
        }

        public static bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type)
        {
            // The bridge checks membership directly, without this class fetching and parsing the
            // whole list as GetRelationshipList does.
            return ELVONOBridge.Instance.IsUserInRelationshipList(userId, type);
        }

        public static ELVONOUserProfile GetMyProfile()
        {
            var jsonStr = ELVONOBridge.Instance.GetMyProfile();
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            // The current user's profile comes back as one JSON object and is wrapped as an
            // ELVONOUserProfile.
            return ELVONOUserProfileImpl.Create(json);
        }

        public static ELVONOUserProfile GetProfileById(string profileId)
        {
            var jsonStr = ELVONOBridge.Instance.GetProfileById(profileId);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            ELVONOUserProfile profile = null;
            // A profile the bridge can't supply parses to null and is returned as null.
            if (json != null)
            {
                profile = ELVONOUserProfileImpl.Create(json);
            }
            return profile;
        }

        public static bool FetchRoomHistory(string roomId)
        {
            // This returns the bridge's bool at once; the history itself is not returned here.
            return ELVONOBridge.Instance.FetchRoomHistory(roomId);
        }

        public static void CreateFetchUserProfilesRequest(List<string> userIds, out IFIZZFetchUserProfilesRequest request)
        {
            // The whole id list goes to the bridge in one call and comes back as one request. The
            // profiles are reported through ProcessFetchUserProfilesRequest's ack.
            var jsonStr = ELVONOBridge.Instance.CreateFetchUserProfilesRequest(userIds);
            var json = FIZZJSONParser.MakeJSONClass(jsonStr);
            request = ELVONOFetchUserProfilesRequestImpl.Create(json);
        }

        public static void ProcessFetchUserProfilesRequest(IFIZZFetchUserProfilesRequest request, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack)
        {
            ELVONOBridge.Instance.ProcessFetchUserProfilesRequest(request, ack);
        }

        public static void FetchElvonoStatus(Action<ELVONOStatus, ELVONOError> ack)
        {
            // There is no JSON step here, because the bridge hands an ELVONOStatus straight to
            // ack.
            ELVONOBridge.Instance.FetchElvonoStatus(ack);
        }

        public static void FetchStickers(string packId, Action<List<IFIZZSticker>, ELVONOError> ack)
        {
            // Stickers for one pack arrive through ack as a list already built by the bridge.
            ELVONOBridge.Instance.FetchStickers(packId, ack);
        }

        public static IFIZZSticker GetSticker(string stickerId)
        {
            var jsonStr = ELVONOBridge.Instance.GetSticker(stickerId);
            ELVONOStickerImpl sticker = null;
            // A null or empty reply means no sticker, so null is returned without parsing.
            if (!string.IsNullOrEmpty(jsonStr))
            {
                var json = FIZZJSONParser.MakeJSONClass(jsonStr);
                // AsObject is applied to the parsed object before it is wrapped as a sticker.
                sticker = ELVONOStickerImpl.Create(json.AsObject);
            }
            return sticker;
        }

        public static List<IFIZZStickerPackItem> GetStickerPacks()
        {
            var jsonStr = ELVONOBridge.Instance.GetStickerPacks();
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            List<IFIZZStickerPackItem> packs = new List<IFIZZStickerPackItem>();
            foreach (JSONNode node in jsonArr)
            {
                // Each element is read through AsObject and becomes one sticker pack item, in
                // array order.
                ELVONOStickerPackItemImpl pack = ELVONOStickerPackItemImpl.Create(node.AsObject);
                packs.Add(pack);
            }
            return packs;
        }

        public static List<string> GetTopicTitles()
        {
            var jsonStr = ELVONOBridge.Instance.GetTopicTitles();
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            // Topic titles arrive as a JSON array of strings and come back as a List<string>.
            return FIZZJSONParser.ConvertJsonArrayToStringArrayList(jsonArr);

        }

        public static List<IFIZZTopicItem> GetItemsForTopic(string topicTitle)
        {
            var jsonStr = ELVONOBridge.Instance.GetItemsForTopic(topicTitle);
            var jsonArr = FIZZJSONParser.MakeJSONArray(jsonStr);
            List<IFIZZTopicItem> items = new List<IFIZZTopicItem>();
            foreach (JSONNode node in jsonArr)
            {
                // Each element is read through AsObject and becomes one topic item, in array
                // order.
                ELVONOTopicItemImpl pack = ELVONOTopicItemImpl.Create(node.AsObject);
                items.Add(pack);
            }
            return items;
        }

        public static void ClearDB()
        {
            // The bridge does all the clearing, and this class holds nothing that would need
            // clearing as well.
            ELVONOBridge.Instance.ClearDB();
        }

        public static void CreateOrFindUser(string clientSecret, string appId, string gameUserId, FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONOError> ack)
        {
            // Credentials and the environment are passed to the bridge unchanged. Its ack delivers
            // a FIZZSDKConfig, the type Initialize takes, or an error.
            ELVONOBridge.Instance.CreateOrFindUser(clientSecret, appId, gameUserId, sdkConnectEnvironment, ack);
        }

    }
}
