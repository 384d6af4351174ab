/*
 * Each static method takes one notification, with its payload as a JSON string or none, and wraps
 * the work in a lambda handed to ELVONOMainThreadExecutor.Queue. The method returns at once, and
 * parsing, model building and handler dispatch all happen later, when the queued action runs. A
 * payload for one entity goes through FIZZJSONParser.MakeJSONClass and an Impl.Create factory,
 * while a list payload goes through MakeJSONArray and is built item by item into a List. Most
 * results go to ELVONOEventManager, but the profile callbacks invoke ELVONOEvents members directly.
 * The class keeps no state, so every call stands alone.
 */
using System.Collections.Generic;
using AOT;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.FIZZJSON;
using ELVONO.Managers;
using ELVONO.Models;

namespace ELVONO.Bridge
{
    /// <summary>
    /// Internal, so its callers sit in the same assembly, such as FIZZiOSConnectionListener. It has
    /// no fields, so nothing carries over from one notification to the next and nothing needs
    /// resetting.
    /// </summary>
    internal static class ELVONOClientEventDispatcher
    {
        /// <summary>
        /// No payload, so the handler method group is queued directly instead of a lambda. This
        /// works because the handler takes no arguments, the same shape as the parameterless
        /// lambdas queued elsewhere here.
        /// </summary>
        internal static void OnElvonoConnected()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnElvonoConnected);
        }

        /// <summary>
        /// Goes through the same executor as every data event, so a disconnect reaches its handler
        /// by the same route as the notifications sent before it.
        /// </summary>
        internal static void OnElvonoDisconnected()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnElvonoDisconnected);
        }
        
        /// <summary>
        /// Parsing sits inside the lambda, so a malformed status string fails when the queued
        /// action runs, not in the native callback that supplied it. The captured string is
        /// immutable, so the text parsed later is exactly the text received here.
        /// </summary>
        internal static void OnServiceActive(string json)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonStatus = Utils.FIZZJSONParser.MakeJSONClass(json);
                                             var elvonoStatus = Models.Impl.ELVONOStatusImpl.Create(jsonStatus);
                                             ELVONOEventManager.OnServiceActive(elvonoStatus);
                                         });
        }
        
        /// <summary>
        /// Uses the same status model as OnServiceActive. Only the handler called tells the three
        /// service states apart; the JSON is not checked for which state it reports.
        /// </summary>
        internal static void OnServiceSuspensionImminent(string json)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonStatus = Utils.FIZZJSONParser.MakeJSONClass(json);
                                             var elvonoStatus = Models.Impl.ELVONOStatusImpl.Create(jsonStatus);
                                             ELVONOEventManager.OnServiceSuspensionImminent(elvonoStatus);
                                         });
        }
        
        /// <summary>
        /// All three status events share ELVONOStatusImpl.Create, so a change to the status payload
        /// format affects all of them at once.
        /// </summary>
        internal static void OnServiceSuspended(string json)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonStatus = Utils.FIZZJSONParser.MakeJSONClass(json);
                                             var elvonoStatus = Models.Impl.ELVONOStatusImpl.Create(jsonStatus);
                                             ELVONOEventManager.OnServiceSuspended(elvonoStatus);
                                         });
        }

        /// <summary>
        /// Unlike most events here, the profile callbacks skip ELVONOEventManager and invoke
        /// ELVONOEvents members directly.
        /// </summary>
        internal static void OnUpdateProfile(string profiles)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             // The payload is parsed as a single JSON object,
                                             // whatever the local is called, and one profile is
                                             // built from it.
                                             var jsonArray = Utils.FIZZJSONParser.MakeJSONClass(profiles);
                                             var elvonoUserprofile = Models.Impl.ELVONOUserProfileImpl.Create(jsonArray);
                                             ELVONOEvents.OnUpdateProfile.Invoke(elvonoUserprofile);
                                         });
        }

        /// <summary>
        /// Builds a list of profiles from a JSON array and always hands the handler a list, never
        /// null.
        /// </summary>
        internal static void OnProfilesFetched(string profiles)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonArray = Utils.FIZZJSONParser.MakeJSONArray(profiles);
                                             var elvonoProfiles = new List<ELVONOUserProfile>();
                                             // A null parse result or an empty array skips the
                                             // loop, but the handler still fires. For example, an
                                             // array with no items has Count 0, so the handler
                                             // receives a list of 0 profiles.
                                             if (jsonArray != null && jsonArray.Count != 0)
                                             {
                                                 // The foreach casts each element to JSONClass, so
                                                 // every item has to be a JSON object. An item of
                                                 // another node type throws at the cast, inside the
                                                 // queued action, and the handler is not invoked.
                                                 foreach (JSONClass json in jsonArray)
                                                 {    
                                                     var elvonoUserprofile = Models.Impl.ELVONOUserProfileImpl.Create(json);
                                                     // Items are added in array order, so index i of the
                                                     // list matches element i of the payload.
                                                     elvonoProfiles.Add(elvonoUserprofile); 
                                                 }
                                             }
                                             ELVONOEvents.OnProfilesFetched.Invoke(elvonoProfiles);
                                         }); 
        }

        /// <summary>
        /// Nick and mood updates carry a plain string, so nothing is parsed and the text is passed
        /// through unchanged.
        /// </summary>
        internal static void OnProfileNickUpdate(string nick)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             ELVONOEvents.OnProfileNickUpdate.Invoke(nick);
                                         });
        }

        internal static void OnProfileMoodUpdate(string status)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             ELVONOEvents.OnProfileMoodUpdate.Invoke(status);
                                         });
        }

        /// <summary>
        /// Avatar data arrives as an object, so it is built into a ELVONOAvatarInfoImpl model rather
        /// than passed as text like the nick and mood.
        /// </summary>
        internal static void OnProfileAvatarUpdate(string avatar)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(avatar);
                                             var elvonoAvatarInfo = Models.Impl.ELVONOAvatarInfoImpl.Create(jsonClass);
                                             ELVONOEvents.OnProfileAvatarUpdate.Invoke(elvonoAvatarInfo);
                                         });
        }

        /// <summary>
        /// Carries no payload, unlike OnRelationshipsChanged below, so its handler receives no
        /// list.
        /// </summary>
        internal static void OnRelationshipsAvailable()
        {
            ELVONOMainThreadExecutor.Queue(ELVONOEventManager.OnRelationshipsAvailable);
        }

        internal static void OnRelationshipsChanged(string updatedRelations)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             // The list is created before parsing, so even a null
                                             // parse result leaves a valid empty list for the
                                             // handler.
                                             var listChange = new List<ELVONORelationshipListChange>();
                                             var jsonArray = Utils.FIZZJSONParser.MakeJSONArray(updatedRelations);
                                             if (jsonArray != null && jsonArray.Count != 0)
                                             {
                                                 foreach (JSONClass json in jsonArray)
                                                 {    
                                                     // One change model per array element, in array
                                                     // order: a payload with three entries produces a
                                                     // list of three.
                                                     var elvonoListChange = Models.Impl.ELVONORelationshipListChangeImpl.Create(json);
                                                     listChange.Add(elvonoListChange); 
                                                 }
                                             }
                                             ELVONOEventManager.OnRelationshipsChanged(listChange);
                                         });
        }

        /// <summary>
        /// The same factory also builds every item in OnTranslateChatMessageActions, so both paths
        /// yield the same action type.
        /// </summary>
        internal static void OnChatMessageAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var chatMessageAction = Actions.Impl.ELVONOChatMessageActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnChatMessageAction(chatMessageAction);
                                         });
        }

        /// <summary>
        /// The kick event here and the app-kicked event below use separate factories and handlers.
        /// A change to one payload shape does not affect the other.
        /// </summary>
        internal static void OnKickUserAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var kickUserAction = Actions.Impl.ELVONOKickUserActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnKickUserAction(kickUserAction);
                                         });
        }

        internal static void OnAppKickedUserAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var appKickedUserAction = Actions.Impl.ELVONOAppKickedUserActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnAppKickedUserAction(appKickedUserAction);
                                         });
        }

        /// <summary>
        /// The join, join request and leave actions that follow each parse one object and pass the
        /// built action to its own ELVONOEventManager handler. No state is shared between them.
        /// </summary>
        internal static void OnJoinRoomAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var joinRoomAction = Actions.Impl.ELVONOJoinRoomActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnJoinRoomAction(joinRoomAction);
                                         });
        }

        internal static void OnJoinRoomRequestAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var joinRequestAction = Actions.Impl.ELVONOJoinRequestActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnJoinRoomRequestAction(joinRequestAction);
                                         });
        }

        internal static void OnLeaveRoomAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var leaveRoomAction = Actions.Impl.ELVONOLeaveRoomActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnLeaveRoomAction(leaveRoomAction);
                                         });
        }

        /// <summary>
        /// Follows the same single-object path as the kick events, with its own factory.
        /// </summary>
        internal static void OnAppRemovedUserAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var appRemovedUserAction = Actions.Impl.ELVONOAppRemovedUserActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnAppRemovedUserAction(appRemovedUserAction);
                                         });
        }

        /// <summary>
        /// Custom actions take the same parse-then-create path as the built-in kinds. The handler
        /// receives whatever ELVONOCustomActionImpl builds from the object.
        /// </summary>
        internal static void OnCustomAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var customAction = Actions.Impl.ELVONOCustomActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnCustomAction(customAction);
                                         });
        }

        internal static void OnStickerAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var stickerAction = Actions.Impl.ELVONOStickerActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnStickerAction(stickerAction);
                                         });
        }

        /// <summary>
        /// This method and the three room update methods after it all build
        /// ELVONORoomSettingsActionImpl. Because the model type is shared, the handler called is what
        /// separates a name change from a password, settings, limit or avatar change.
        /// </summary>
        internal static void OnUpdateRoomNameAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var roomSettingsAction = Actions.Impl.ELVONORoomSettingsActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUpdateRoomNameAction(roomSettingsAction);
                                         });
        }

        internal static void OnUpdateRoomPasswordAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var roomSettingsAction = Actions.Impl.ELVONORoomSettingsActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUpdateRoomPasswordAction(roomSettingsAction);
                                         });
        }

        /// <summary>
        /// Same shared settings model. A new kind of room setting would need its own method and
        /// handler here, not a new model.
        /// </summary>
        internal static void OnUpdateRoomSettingsAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var roomSettingsAction = Actions.Impl.ELVONORoomSettingsActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUpdateRoomSettingsAction(roomSettingsAction);
                                         });
        }

        internal static void OnUpdateRoomLimitAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var roomSettingsAction = Actions.Impl.ELVONORoomSettingsActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUpdateRoomLimitAction(roomSettingsAction);
                                         });
        }

        internal static void OnUpdateRoomAvatarAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var roomSettingsAction = Actions.Impl.ELVONORoomSettingsActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUpdateRoomAvatarAction(roomSettingsAction);
                                         });
        }

        /// <summary>
        /// An invite and its cancellation use different factories and different handlers, even
        /// though both concern the same invitation.
        /// </summary>
        internal static void OnRoomInviteAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var roomInviteAction = Actions.Impl.ELVONORoomInviteActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomInviteAction(roomInviteAction);
                                         });
        }

        internal static void OnCancelRoomInviteAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var invitationRemovedAction = Actions.Impl.ELVONOCancelRoomInviteActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnCancelRoomInviteAction(invitationRemovedAction);
                                         });
        }

        /// <summary>
        /// Translations arrive as a batch. Each array item is built as a chat message action, so
        /// the handler sees the same type OnChatMessageAction delivers, only inside a list.
        /// </summary>
        internal static void OnTranslateChatMessageActions(string actions)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var chatMessageActions = new List<IFIZZChatMessageAction>();
                                             var jsonArray = Utils.FIZZJSONParser.MakeJSONArray(actions);
                                             // Null or empty input does not skip the call: the
                                             // handler still runs, with zero actions.
                                             if (jsonArray != null && jsonArray.Count != 0)
                                             {
                                                 foreach (JSONClass json in jsonArray)
                                                 {    
                                                     // Each item is cast to JSONClass by the foreach. A
                                                     // non-object item throws there and drops the whole
                                                     // batch, including items already built.
                                                     var elvonoListChange = Actions.Impl.ELVONOChatMessageActionImpl.Create(json);
                                                     chatMessageActions.Add(elvonoListChange); 
                                                 }
                                             }
                                             ELVONOEventManager.OnTranslateChatMessageActions(chatMessageActions);
                                         });
        }

        /// <summary>
        /// This and the next two methods cover separate request and invite outcomes. Each has its
        /// own factory and handler, and all parse a single object.
        /// </summary>
        internal static void OnAdminRejectedRequestAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var adminRejectedRequestAction = Actions.Impl.ELVONOAdminRejectedRequestActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnAdminRejectedRequestAction(adminRejectedRequestAction);
                                         });
        }

        internal static void OnUserCanceledRequestAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var userCanceledRequestAction = Actions.Impl.ELVONOUserCanceledRequestActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUserCanceledRequestAction(userCanceledRequestAction);
                                         });
        }

        internal static void OnUserRejectedInviteAction(string action)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(action);
                                             var userRejectedInviteAction = Actions.Impl.ELVONOUserRejectedInviteActionImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUserRejectedInviteAction(userRejectedInviteAction);
                                         });
        }

        /// <summary>
        /// Only the room id string is passed on, and no room model is built. Anything beyond the id
        /// has to come from elsewhere.
        /// </summary>
        internal static void OnRoomHistoryUpdate(string roomId)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             ELVONOEventManager.OnRoomHistoryUpdate(roomId);
                                         });
        }

        /// <summary>
        /// Every room event from here through OnRoomLeft parses one object into ELVONORoomImpl, and
        /// only the handler differs. The room JSON therefore has to fit the same factory for each
        /// of these events.
        /// </summary>
        internal static void OnRoomJoined(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomJoined(elvonoRoom);
                                         });
        }
        
        internal static void OnRoomCreated(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomCreated(elvonoRoom);
                                         });
        }
        
        /// <summary>
        /// Member list updates carry a whole room object, not only the changed members, and the
        /// handler receives the built room model.
        /// </summary>
        internal static void OnMemberListUpdated(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnMemberListUpdated(elvonoRoom);
                                         });
        }

        /// <summary>
        /// Unread status also arrives as a full room object and goes through the same room factory.
        /// </summary>
        internal static void OnUnreadStatusUpdated(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnUnreadStatusUpdated(elvonoRoom);
                                         });
        }
        
        internal static void OnRoomActive(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomActive(elvonoRoom);
                                         }); 
        }
        
        internal static void OnRoomInviteReceived(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomInviteReceived(elvonoRoom);
                                         });
        }
        
        /// <summary>
        /// Even a deleted room is built from the JSON it carries, so the handler gets a room model
        /// rather than a bare id.
        /// </summary>
        internal static void OnRoomDeleted(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomDeleted(elvonoRoom);
                                         });
        }
        
        internal static void OnRoomLeft(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnRoomLeft(elvonoRoom);
                                         }); 
        }
        
        /// <summary>
        /// Builds one pending request info per array item, in array order. A null or empty array
        /// still calls the handler, with zero items.
        /// </summary>
        internal static void OnPendingJoinRoomRequestsUpdated(string arrPendingJoinRoomRequestInfo)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var reqInfo = new List<ELVONOPendingJoinRoomRequestInfo>();
                                             var jsonArray = Utils.FIZZJSONParser.MakeJSONArray(arrPendingJoinRoomRequestInfo);
                                             if (jsonArray != null && jsonArray.Count != 0)
                                             {
                                                 foreach (JSONClass json in jsonArray)
                                                 {
                                                     var elvonoReqInfo = Models.Impl.ELVONOPendingJoinRoomRequestInfoImpl.Create(json);
                                                     reqInfo.Add(elvonoReqInfo);
                                                 }
                                             }
                                             ELVONOEventManager.OnPendingJoinRoomRequestsUpdated(reqInfo);
                                         });   
        }
        
        /// <summary>
        /// Unlike OnPendingJoinRoomRequestsUpdated, this passes one room object rather than a list
        /// of requests.
        /// </summary>
        internal static void OnJoinRequestUpdated(string room)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonClass = Utils.FIZZJSONParser.MakeJSONClass(room);
                                             var elvonoRoom = Models.Impl.ELVONORoomImpl.Create(jsonClass);
                                             ELVONOEventManager.OnJoinRequestUpdated(elvonoRoom);
                                         }); 
        }
        
        /// <summary>
        /// Two JSON strings arrive together. The search request is built before the result, and
        /// both go to one handler call, so the result stays paired with the request it answers.
        /// </summary>
        internal static void OnSearchUserResult(string result, string request)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             // The steps run in order inside one action. If
                                             // building the request throws, the result is never
                                             // parsed and the handler is not reached.
                                             var jsonSearchRequest = Utils.FIZZJSONParser.MakeJSONClass(request);
                                             var elvonoSearchRequest = Requests.Impl.ELVONOSearchRequestImpl.Create(jsonSearchRequest);

                                             var jsonResult = Utils.FIZZJSONParser.MakeJSONClass(result);
                                             var searchResult = Models.Impl.ELVONOUserSearchResultImpl.Create(jsonResult);
                                             ELVONOEventManager.OnSearchUserResult(searchResult, elvonoSearchRequest);
                                         });
        }
        
        /// <summary>
        /// Same request-then-result order as OnSearchUserResult, using the same
        /// ELVONOSearchRequestImpl. Only the result factory and the handler differ for rooms.
        /// </summary>
        internal static void OnSearchRoomResult(string result, string request)
        {
            ELVONOMainThreadExecutor.Queue(() =>
                                         {
                                             var jsonSearchRequest = Utils.FIZZJSONParser.MakeJSONClass(request);
                                             var elvonoSearchRequest = Requests.Impl.ELVONOSearchRequestImpl.Create(jsonSearchRequest);

                                             var jsonResult = Utils.FIZZJSONParser.MakeJSONClass(result);
                                             var searchResult = Models.Impl.ELVONORoomSearchResultImpl.Create(jsonResult);
                                             ELVONOEventManager.OnSearchRoomResult(searchResult, elvonoSearchRequest);
                                         });
        }
    }
}
