/*
 * Wraps the static FIZZSDK calls the chat UI needs and adds user feedback on top. Read-only
 * getters pass straight through to the SDK. Most request-style methods work in two steps: they ask
 * FIZZSDK to create a request object through an out parameter, then pass that object to the
 * matching Process call with a lambda. When the SDK calls back, the lambda chooses a message: a
 * Registry.localization text, or UIErrorHelper's parsed text for general errors. It shows that
 * message through ShowToast and only then forwards the SDK's own arguments to the caller's ack,
 * which may be null. The class keeps no state of its own, so each call stands alone.
 */
using System;
using System.Collections.Generic;
using ELVONO;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.Requests;
using UnityEngine;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// Has no fields, so nothing is cached between calls. Each getter reads the SDK at the moment
    /// it is called, and each request method asks FIZZSDK for a new request object every time it
    /// runs. Calling a method twice therefore sends two requests and can show two toasts.
    /// </summary>
    public static class FIZZSDKWrapper
    {
        /// <summary>
        /// Returns the SDK's initialization state unchanged and shows no toast, so callers can read
        /// it at any time.
        /// </summary>
        public static ELVONOInitializationState GetInitializationState()
        {
            return FIZZSDK.GetInitializationState();
        }

        /// <summary>
        /// Starts the SDK with a FIZZSDKConfig, the type that CreateOrFindUser hands to its ack.
        /// The SDK's callback is wrapped so that a general error is shown as a toast before the
        /// caller's ack receives the same error object.
        /// </summary>
        public static void Initialize(FIZZSDKConfig config, Action<ELVONOError> ack)
        {
            FIZZSDK.Initialize(config, (error) =>
            {
                // The error is passed to IsAnyGeneralArror exactly as received. There is no
                // success text, so a successful initialization shows nothing and only general
                // errors reach the user.
                if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    var message = UIErrorHelper.ParseGeneralError(error);
                    ShowToast(message);
                }

                // Runs whether or not a toast was shown, so the caller gets the raw error to
                // branch on in every case the SDK reports.
                ack?.Invoke(error);
            });
        }

        public static bool IsConnected()
        {
            return FIZZSDK.IsConnected();
        }

        /// <summary>
        /// Hands the caller's ack to the SDK without a wrapping lambda, so no toast is ever shown
        /// from here. Any feedback about the status is up to the caller.
        /// </summary>
        public static void FetchElvonoStatus(Action<ELVONOStatus, ELVONOError> ack)
        {
            FIZZSDK.FetchElvonoStatus(ack);
        }

        // 聊天消息发送逻辑
        public static IFIZZChatMessageAction ChatMessageSendRequest(string message, string roomId, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            // The create call must run first. It fills both out values: request is what the
            // process call below consumes, and action is what this method returns to the caller.
            FIZZSDK.CreateChatMessageSendRequest(message, roomId, out IFIZZActionRequest request, out IFIZZChatMessageAction action);

            // The lambda receives its own request, action and error from the SDK callback and
            // forwards all three to ack unchanged. Inside the lambda, message is a local that
            // hides the method's message parameter.
            FIZZSDK.ProcessChatMessageSendRequest(request, (ackRequest, ackAction, ackError) =>
            {
                // Only non-null errors are tested. A general error becomes a toast; any other
                // error shows nothing here and is left entirely to ack. Successful sends never
                // toast.
                if (ackError != null && UIErrorHelper.IsAnyGeneralArror(ackError))
                {
                    var message = UIErrorHelper.ParseGeneralError(ackError);

                    ShowToast(message);
                }

                ack?.Invoke(ackRequest, ackAction, ackError);
            });

            // Returns the action produced by the create call, not the one the callback later
            // passes to ack. This lets the caller use it without waiting for ack. Whether the
            // callback has already run at this point depends on the SDK.
            return action;
        }

        // 自定义消息发送逻辑
        public static IFIZZCustomAction CustomMessageSendRequest(string data, string roomId, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
        {
            // Same create-then-process shape as ChatMessageSendRequest. The out values are named
            // ackRequest and ackAction even though they come from the create call, and ackAction
            // is the value this method returns.
            FIZZSDK.CreateCustomActionSendRequest(data, roomId, out IFIZZActionRequest ackRequest, out IFIZZCustomAction ackAction);

            // Inside the lambda, _requestAck, ackModel and error are the callback's values. These,
            // not the out variables above, are what reach ack.
            FIZZSDK.ProcessCustomActionSendRequest(ackRequest, (_requestAck, ackModel, error) =>
            {
                // As with chat messages, only a non-null general error produces a toast. A
                // successful custom send is silent.
                if (error != null && UIErrorHelper.IsAnyGeneralArror(error))
                {
                    var message = UIErrorHelper.ParseGeneralError(error);

                    ShowToast(message);
                }

                ack?.Invoke(_requestAck, ackModel, error);
            });

            // Returns the create call's action, in the same way as ChatMessageSendRequest.
            return ackAction;
        }

        // 发送表情
        public static IFIZZStickerAction StickerSendRequest(string sticker, string roomId, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
        {
            // The out variables receive the sticker request and action. The request is processed
            // below, and the action is returned at the end.
            FIZZSDK.CreateStickerActionSendRequest(sticker, roomId, out IFIZZActionRequest ackRequest, out IFIZZStickerAction ackAction);

            // The lambda's parameters reuse the names ackRequest and ackAction. Inside it, those
            // names refer to the callback's values rather than the out variables, while the return
            // below still uses the out ackAction.
            FIZZSDK.ProcessStickerActionSendRequest(ackRequest, (ackRequest, ackAction, ackError) =>
            {
                if (ackError != null && UIErrorHelper.IsAnyGeneralArror(ackError))
                {
                    var message = UIErrorHelper.ParseGeneralError(ackError);

                    ShowToast(message);
                }

                ack?.Invoke(ackRequest, ackAction, ackError);
            });

            return ackAction;
        }

        /// <summary>
        /// Takes no callback and shows no toast. roomId and the list of action ids go to the SDK as
        /// given.
        /// </summary>
        public static void MarkActionsAsRead(string roomId, List<string> actionsId)
        {
            FIZZSDK.MarkActionsAsRead(roomId, actionsId);
        }

        // 发送Room历史记录
        public static bool FetchRoomHistory(string roomId)
        {
            return FIZZSDK.FetchRoomHistory(roomId);
        }

        /// <summary>
        /// Reads the current user's id from the SDK each time it is called. Nothing is stored in
        /// this class.
        /// </summary>
        public static string GetUserId()
        {
            return FIZZSDK.GetUserId();
        }

        public static List<ELVONOAvatarInfo> GetAvatarList()
        {
            return FIZZSDK.GetAvatarList();
        }

        public static bool IsPrivilegedUser()
        {
            return FIZZSDK.IsPrivilegedUser();
        }

        /// <summary>
        /// Also called inside SendFriendRequest's callback. There it separates a friend request
        /// that was already sent from another relationship that already exists.
        /// </summary>
        public static bool IsUserInRelationshipList(string userId, ELVONORelationshipListType type)
        {
            return FIZZSDK.IsUserInRelationshipList(userId, type);
        }

        /// <summary>
        /// Shows a toast on every outcome: the success text, the parsed general error, or one
        /// generic failure text. The toast is requested before ack is invoked.
        /// </summary>
        public static void UnfriendUserRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateUnFriendUserRequest(userId, out IFIZZChangeRelationshipRequest request);

            // The lambda's request and error parameters reuse the names of the out variable and
            // the outer scope. Inside the lambda, request is the object the SDK passes back.
            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                // Three-way choice. A null error counts as success; a general error uses
                // UIErrorHelper's text; any other code falls back to UnFriendUser_Failure, so
                // specific codes are not told apart.
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("UnFriendUser_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("UnFriendUser_Failure");
                }

                ShowToast(message);

                ack?.Invoke(request, error);
            });
        }

        // 发送好友申请
        public static void SendFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            // Creates the friend request for userId. The same userId is read again in the callback
            // for the already-exists case.
            FIZZSDK.CreateSendFriendRequest(userId, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                // Starts as string.Empty and each branch below overwrites it. An error code that
                // matches no branch leaves it empty, and that empty string still goes to
                // ShowToast.
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("SendFriendRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeCanNotAddAnonymousUser)
                {
                    message = Registry.localization.GetText("SendFriendRequest_CanNotAddAnonymousUser");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRelationshipAlreadyExists)
                {
                    if (IsUserInRelationshipList(userId, ELVONORelationshipListType.RelationshipListTypeSentFriendRequests))
                    {
                        message = Registry.localization.GetText("SendFriendRequest_AlreadySentFriendRequest");
                    }
                    else
                    {
                        message = Registry.localization.GetText("SendFriendRequest_RelationshipAlreadyExists");
                    }
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRelationshipAlreadyRejected)
                {
                    message = Registry.localization.GetText("SendFriendRequest_RelationshipAlreadyRejected");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeMaxRelationshipLimitReached)
                {
                    message = Registry.localization.GetText("SendFriendRequest_MaxRelationshipLimitReached");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeAlreadyFriends)
                {
                    message = Registry.localization.GetText("SendFriendRequest_AlreadyFriends");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeUserIsBlocker)
                {
                    message = Registry.localization.GetText("SendFriendRequest_UserIsBlocker");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeUserIsBlocked)
                {
                    message = Registry.localization.GetText("SendFriendRequest_UserIsBlocked");
                }
                // Runs after the whole chain whatever the outcome. Success, every matched error
                // and every unmatched error all lead to a ShowToast call.
                ShowToast(message);

                ack?.Invoke(request, error);
            });
        }

        // 创建获取私信类型Room
        public static ELVONORoom GetPrivateChatRoom(string userId)
        {
            // Looks up the private room for userId in the SDK without sending a request or showing
            // a toast. PrivateChatRoomCreationRequest is the call that asks for such a room to be
            // created.
            return FIZZSDK.GetPrivateChatRoom(userId);
        }

        // 创建获取1V1类型Room
        public static void PrivateChatRoomCreationRequest(string userId, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            // Creates a one-to-one room request for userId. It is handled by the same
            // ProcessChatRoomCreationRequest as group rooms.
            FIZZSDK.CreatePrivateChatRoomCreationRequest(userId, out IFIZZCreateRoomRequest request);

            FIZZSDK.ProcessChatRoomCreationRequest(request, (request, error) =>
            {
                // Success shows nothing here. The message and the toast are built only when error
                // is non-null, while ack runs in both cases.
                if (error != null)
                {
                    var message = string.Empty;
                    // Order matters: the general-error check runs first, then the specific codes.
                    // Codes that match nothing fall through to the SDK's raw text.
                    if (UIErrorHelper.IsAnyGeneralArror(error))
                    {
                        message = UIErrorHelper.ParseGeneralError(error);
                    }
                    else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomTypeDisabled)
                    {
                        message = Registry.localization.GetText("CreatePrivateChatRoom_RoomTypeDisabled");
                    }
                    else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeCreateGroupRoomLimitExceeded)
                    {
                        message = Registry.localization.GetText("CreatePrivateChatRoom_CreateGroupRoomLimitExceeded");
                    }
                    else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeUserIsBlocked)
                    {
                        message = Registry.localization.GetText("CreatePrivateChatRoom_UserIsBlocked");
                    }
                    else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeUserIsBlocker)
                    {
                        message = Registry.localization.GetText("CreatePrivateChatRoom_UserIsBlocker");
                    }
                    else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeSelfChatNotAllowed)
                    {
                        message = Registry.localization.GetText("CreatePrivateChatRoom_SelfChatNotAllowed");
                    }
                    else
                    {
                        // The SDK's own ErrorMessage is shown as it is, without going through
                        // localization.
                        message = error.ErrorMessage;
                    }

                    ShowToast(message);
                }

                ack?.Invoke(request, error);
            });
        }

        /// <summary>
        /// Same success, general-error and failure pattern as UnfriendUserRequest, using
        /// UnBlockUserRequest_* keys. The toast is requested before ack runs.
        /// </summary>
        public static void UnBlockUserRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateUnBlockUserRequest(userId, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (ackRequest, ackError) =>
            {
                string message = string.Empty;
                if (ackError == null)
                {
                    message = Registry.localization.GetText("UnBlockUserRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(ackError))
                {
                    message = UIErrorHelper.ParseGeneralError(ackError);
                }
                else
                {
                    message = Registry.localization.GetText("UnBlockUserRequest_Failure");
                }

                ShowToast(message);

                ack?.Invoke(ackRequest, ackError);
            });
        }

        /// <summary>
        /// Shows a toast on every outcome, and ack runs afterwards with the callback's request and
        /// error.
        /// </summary>
        public static void BlockUserRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateBlockUserRequest(userId, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (ackRequest, ackError) =>
            {
                string message = string.Empty;
                if (ackError == null)
                {
                    message = Registry.localization.GetText("BlockUserRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(ackError))
                {
                    message = UIErrorHelper.ParseGeneralError(ackError);
                }
                else if(ackError.ErrorCode == ELVONOErrorCode.ErrorCodeAlreadyBlocked)
                {
                    message = Registry.localization.GetText("BlockUserRequest_AlreadyBlocked");
                }
                else if (ackError.ErrorCode == ELVONOErrorCode.ErrorCodeMaxRelationshipLimitReached)
                {
                    message = Registry.localization.GetText("BlockUserRequest_MaxRelationshipLimitReached");
                }
                else
                {
                    message = Registry.localization.GetText("BlockUserRequest_Failure");
                }

                ShowToast(message);

                ack?.Invoke(ackRequest, ackError);
            });
        }

        /// <summary>
        /// Follows the success, general-error and failure toast pattern with
        /// RemoveFavouriteFriend_* keys. Specific codes are not told apart.
        /// </summary>
        public static void RemoveFavouriteFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateRemoveFavouriteFriendRequest(userId, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("RemoveFavouriteFriend_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("RemoveFavouriteFriend_Failure");
                }

                ShowToast(message);

                ack?.Invoke(request, error);
            });
        }

        /// <summary>
        /// Follows the same pattern as RemoveFavouriteFriendRequest, adding one specific case
        /// below.
        /// </summary>
        public static void AddFavouriteFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateAddFavouriteFriendRequest(userId, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("AddFavouriteFriend_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeAlreadyFavourite)
                {
                    message = Registry.localization.GetText("AddFavouriteFriend_AlreadyFavourite");
                }
                else
                {
                    message = Registry.localization.GetText("AddFavouriteFriend_Failure");
                }

                ShowToast(message);

                ack?.Invoke(request, error);
            });
        }

        /// <summary>
        /// Reads a profile from the SDK without sending a request. FetchUserProfilesRequest is the
        /// method that sends one for a list of ids.
        /// </summary>
        public static ELVONOUserProfile GetProfile(string profileId)
        {
            return FIZZSDK.GetProfile(profileId);
        }

        /// <summary>
        /// ack defaults to null, so a caller may start the fetch without a callback. Success is
        /// silent; only general errors produce a toast.
        /// </summary>
        public static void FetchUserProfilesRequest(List<string> userIds, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack = null)
        {
            FIZZSDK.CreateFetchUserProfilesRequest(userIds, out IFIZZFetchUserProfilesRequest request);

            FIZZSDK.ProcessFetchUserProfilesRequest(request, (req, err) =>
            {
                // The error is passed to IsAnyGeneralArror exactly as received, whether or not it
                // is null.
                if (UIErrorHelper.IsAnyGeneralArror(err))
                {
                    var message = UIErrorHelper.ParseGeneralError(err);

                    ShowToast(message);
                }

                ack?.Invoke(req, err);
            });
        }

        /// <summary>
        /// The parameterless overload returns the SDK's room list as is. The overload below narrows
        /// the list to one ELVONORoomType.
        /// </summary>
        public static List<ELVONORoom> GetRooms()
        {
            return FIZZSDK.GetRooms();
        }

        public static List<ELVONORoom> GetRooms(ELVONORoomType type)
        {
            return FIZZSDK.GetRooms(type);
        }

        /// <summary>
        /// Returns ids rather than room objects. roomFilterList narrows the ids of the given type,
        /// and that filtering is done by the SDK.
        /// </summary>
        public static List<string> GetRoomIds(ELVONORoomType type, ELVONORoomFilterList roomFilterList)
        {
            return FIZZSDK.GetRoomIds(type, roomFilterList);
        }

        /// <summary>
        /// Looks up a single room by id in the SDK, with no request and no toast.
        /// </summary>
        public static ELVONORoom GetRoom(string roomId)
        {
            return FIZZSDK.GetRoom(roomId);
        }

        public static ELVONOUserProfile GetMyProfile()
        {
            return FIZZSDK.GetMyProfile();
        }

        // 请求创建群组房间
        public static void ChatRoomCreationRequest(string roomName, ELVONORoomPrivacySetting settings,
            List<string> memberList, string password, ELVONOAvatarInfo avatar, int userLimit, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            // Every creation setting goes into one create call. This method does not check
            // roomName, password or userLimit itself, so any limits on them are applied by the
            // SDK.
            FIZZSDK.CreateChatRoomCreationRequest(roomName, settings, memberList, password, avatar, userLimit, out IFIZZCreateRoomRequest request);

            FIZZSDK.ProcessChatRoomCreationRequest(request, (initRequest, error) =>
            {
                // Every outcome shows a toast, including success. ack runs after it with the
                // callback's request and error.
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("ChatRoomCreation_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeCreateGroupRoomLimitExceeded)
                {
                    message = Registry.localization.GetText("ChatRoomCreation_CreateGroupRoomLimitExceeded");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomTypeDisabled)
                {
                    message = Registry.localization.GetText("ChatRoomCreation_RoomTypeDisabled");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodePermissionDenied)
                {
                    message = Registry.localization.GetText("ChatRoomCreation_AnonymousUser");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomAvatarInvalid)
                {
                    message = Registry.localization.GetText("UpdateAvatr_ErrorCodeRoomAvatarInvalid");
                }
                else
                {
                    // Unmatched codes show the SDK's raw ErrorMessage rather than a localized
                    // fallback.
                    message = error.ErrorMessage;
                }

                ShowToast(message);

                ack?.Invoke(initRequest, error);
            });
        }

        /// <summary>
        /// ack is optional. The callback's request, action and error are forwarded to it after the
        /// toast.
        /// </summary>
        public static void KickUserRequest(string userId, string roomId, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack = null)
        {
            FIZZSDK.CreateKickUserRequest(userId, roomId, out IFIZZActionRequest request, out IFIZZKickUserAction action);

            FIZZSDK.ProcessKickUserRequest(request, (request, act, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("KickUser_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCannotLeaveOrKickFromGlobalRoom)
                {
                    message = Registry.localization.GetText("KickUser_CannotLeaveOrKickFromGlobalRoom");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCannotLeaveOrKickFromOneXOneRoom)
                {
                    message = Registry.localization.GetText("KickUser_CannotLeaveOrKickFromOneXOneRoom");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodePermissionDenied)
                {
                    message = Registry.localization.GetText("KickUser_PermissionDenied");
                }
                else
                {
                    message = error.ErrorMessage;
                }

                // The toast is requested before ack runs, so anything ack does happens after the
                // toast call.
                ShowToast(message);
                ack?.Invoke(request, act, error);
            });
        }

        public static void SendRoomInviteRequest(string userId, string roomId, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            // Both userId and roomId go into the invite. The create call's out action is not the
            // object that ack later receives.
            FIZZSDK.CreateSendRoomInviteRequest(userId, roomId, out IFIZZActionRequest request, out IFIZZRoomInviteAction action);

            FIZZSDK.ProcessSendRoomInviteRequest(request, (ackRequest, ackModel, error) =>
            {
                string message = string.Empty;

                if (error == null)
                {
                    message = Registry.localization.GetText("SendRoomInvite_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeUserRejectedInvitationBefore)
                {
                    message = Registry.localization.GetText("SendRoomInvite_UserRejectedInvitationBefore");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeUserHasRequestedToJoinRoom)
                {
                    message = Registry.localization.GetText("SendRoomInvite_UserHasRequestedToJoinRoom");
                }
                else if(error.ErrorCode == ELVONOErrorCode.ErrorCodeUserIsBlocker)
                {
                    message = Registry.localization.GetText("SendRoomInvite_UserIsBlocker");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomMaxUserLimit)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomMaxUserLimit");
                }
                else
                {
                    message = error.ErrorMessage;
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, ackModel, error);
            });
        }

        public static void UpdateRoomPasswordRequest(string password, ELVONORoomPrivacySetting roomSettings, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            // The password and roomSettings travel in one request, so the privacy setting is sent
            // together with the new password.
            FIZZSDK.CreateUpdateRoomPasswordRequest(password, roomSettings, roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action);

            // The room-settings updates in this class all go through
            // ProcessUpdateRoomSettingsRequest and return an IFIZZRoomSettingsAction to ack. These
            // are password, name, privacy, user limit and avatar.
            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, (ackRequest, ackModel, error) =>
            {
                string message = string.Empty;
                // A null error means success. A general error uses UIErrorHelper; any other code
                // shows UpdateRoomPassword_Failure.
                if (error == null)
                {
                    message = Registry.localization.GetText("UpdateRoomPassword_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("UpdateRoomPassword_Failure");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, ackModel, error);
            });
        }

        public static void UpdateRoomNameRequest(string roomName, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            FIZZSDK.CreateUpdateRoomNameRequest(roomName, roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action);

            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, (ackRequest, ackModel, error) =>
            {
                string message = string.Empty;
                // Any non-null error, general or not, selects UpdateRoomName_Failure. The
                // UIErrorHelper branch is therefore reached only with a null error. The success
                // text is shown unless IsAnyGeneralArror reports a general error for that null.
                if (error != null)
                {
                    message = Registry.localization.GetText("UpdateRoomName_Failure");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("UpdateRoomName_Success");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, ackModel, error);
            });
        }

        public static void UpdateRoomPrivacySettingsRequest(ELVONORoomPrivacySetting roomSettings, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            FIZZSDK.CreateUpdateRoomPrivacySettingsRequest(roomSettings, roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action);

            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, (ackRequest, ackModel, error) =>
            {
                string message = string.Empty;
                // Same branch order as UpdateRoomNameRequest. Every non-null error shows
                // UpdateRoomPrivacySettings_Failure, and the general-error branch only ever sees a
                // null error.
                if (error != null)
                {
                    message = Registry.localization.GetText("UpdateRoomPrivacySettings_Failure");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("UpdateRoomPrivacySettings_Success");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, ackModel, error);
            });
        }

        public static void UpdateRoomUserLimitRequest(int userLimit, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            // userLimit goes to the SDK unchecked. This method does not test for zero, negative or
            // oversized values.
            FIZZSDK.CreateUpdateRoomUserLimitRequest(userLimit, roomId, out IFIZZActionRequest request, out IFIZZRoomSettingsAction action);

            FIZZSDK.ProcessUpdateRoomSettingsRequest(request, (ackRequest, ackModel, error) =>
            {
                string message = string.Empty;

                // Same branch order as the name and privacy updates. Any non-null error shows
                // UpdateRoomUserLimit_Failure.
                if (error != null)
                {
                    message = Registry.localization.GetText("UpdateRoomUserLimit_Failure");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("UpdateRoomUserLimit_Success");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, ackModel, error);
            });
        }

        public static ELVONOAppMeta GetAppMeta()
        {
            return FIZZSDK.GetAppMeta();
        }

        public static void LeaveRoomRequest(string roomId, Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
        {
            // Creates a request to leave roomId. The callback's request and error are forwarded to
            // ack after the toast.
            FIZZSDK.CreateLeaveRoomRequest(roomId, out IFIZZLeaveRoomRequest request);

            FIZZSDK.ProcessLeaveRoomRequest(request, (ackRequest, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("LeaveRoom_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("LeaveRoom_Failure");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, error);
            });
        }

        /// <summary>
        /// Uses the same CreateLeaveRoomRequest and ProcessLeaveRoomRequest calls as
        /// LeaveRoomRequest. Only the success text differs; failure reuses LeaveRoom_Failure.
        /// </summary>
        public static void LeaveTransientRoomRequest(string roomId, Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateLeaveRoomRequest(roomId, out IFIZZLeaveRoomRequest request);

            FIZZSDK.ProcessLeaveRoomRequest(request, (ackRequest, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("LeaveTransientRoom_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("LeaveRoom_Failure");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, error);
            });
        }

        public static void DeleteRoomRequest(string roomId, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            // Deleting follows the success, general-error and failure toast pattern with
            // DeleteRoom_* keys.
            FIZZSDK.CreateDeleteRoomRequest(roomId, out IFIZZDeleteRoomRequest request);

            FIZZSDK.ProcessDeleteRoomRequest(request, (ackRequest, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("DeleteRoom_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("DeleteRoom_Failure");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, error);
            });
        }

        public static void UpdateRoomAvatarRequest(ELVONOAvatarInfo avatar, string roomId, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            // The create call's out values are named initRequest and initAction. initRequest is
            // processed, while the callback's ackRequest and ackModel are what ack receives.
            FIZZSDK.CreateUpdateRoomAvatarRequest(avatar, roomId, out IFIZZActionRequest initRequest, out IFIZZRoomSettingsAction initAction);

            FIZZSDK.ProcessUpdateRoomSettingsRequest(initRequest, (ackRequest, ackModel, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("UpdateRoomAvatar_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if(error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomAvatarInvalid)
                {
                    message = Registry.localization.GetText("UpdateAvatr_ErrorCodeRoomAvatarInvalid");
                }
                else
                {
                    message = Registry.localization.GetText("UpdateRoomAvatar_Failure");
                }

                ShowToast(message);
                ack?.Invoke(ackRequest, ackModel, error);
            });
        }

        public static List<ELVONOPendingJoinRoomRequestInfo> GetPendingJoinRoomRequestInfoList(string roomId)
        {
            // Its entries are the ELVONOPendingJoinRoomRequestInfo values taken by
            // AcceptPendingJoinRoomRequest and RejectPendingJoinRoomRequest.
            return FIZZSDK.GetPendingJoinRoomRequestInfoList(roomId);
        }

        public static ELVONORelationshipList GetRelationshipList(ELVONORelationshipListType type)
        {
            // Reads one relationship list by type from the SDK. These are the same types that
            // IsUserInRelationshipList checks.
            return FIZZSDK.GetRelationshipList(type);
        }

        /// <summary>
        /// Accepting and rejecting friend requests, room invites and pending join requests all use
        /// the same success, general-error and failure toast pattern. Only the keys and request
        /// types differ.
        /// </summary>
        public static void AcceptFriendRequest(string id, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateAcceptFriendRequest(id, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("AcceptFriendRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("AcceptFriendRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void AcceptJoinRoomInviteRequest(string id, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            // Join-room invites go through ProcessUpdateJoinRoomRequest. The same processor serves
            // RejectJoinRoomInviteRequest and CancelJoinRoomRequest.
            FIZZSDK.CreateAcceptJoinRoomInviteRequest(id, out IFIZZUpdateJoinRoomRequest request);

            FIZZSDK.ProcessUpdateJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("AcceptJoinRoomInvite_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("AcceptJoinRoomInvite_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void AcceptPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo requestInfo, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            // Takes the whole info object, as returned by GetPendingJoinRoomRequestInfoList,
            // rather than an id.
            FIZZSDK.CreateAcceptPendingJoinRoomRequest(requestInfo, out IFIZZUpdatePendingJoinRoomRequest request);

            FIZZSDK.ProcessPendingJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("AcceptPendingJoinRoomRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("AcceptPendingJoinRoomRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void RejectFriendRequest(string id, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            // Uses the same ProcessChangeRelationshipRequest path as accepting, with
            // RejectFriendRequest_* keys.
            FIZZSDK.CreateRejectFriendRequest(id, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("RejectFriendRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("RejectFriendRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void RejectJoinRoomInviteRequest(string id, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            // Same processor as AcceptJoinRoomInviteRequest. The create call alone decides whether
            // the invite is accepted or rejected.
            FIZZSDK.CreateRejectJoinRoomInviteRequest(id, out IFIZZUpdateJoinRoomRequest request);

            FIZZSDK.ProcessUpdateJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("RejectJoinRoomInvite_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("RejectJoinRoomInvite_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void RejectPendingJoinRoomRequest(ELVONOPendingJoinRoomRequestInfo requestInfo, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            // Mirrors AcceptPendingJoinRoomRequest, passing the same kind of info object to the
            // reject create call.
            FIZZSDK.CreateRejectPendingJoinRoomRequest(requestInfo, out IFIZZUpdatePendingJoinRoomRequest request);

            FIZZSDK.ProcessPendingJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("RejectPendingJoinRoomRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("RejectPendingJoinRoomRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void CancelFriendRequest(string userId, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            // Cancels an outgoing friend request through the relationship processor, with
            // CancelFriendRequest_* texts.
            FIZZSDK.CreateCancelFriendRequest(userId, out IFIZZChangeRelationshipRequest request);

            FIZZSDK.ProcessChangeRelationshipRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("CancelFriendRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("CancelFriendRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void CancelJoinRoomRequest(string userId, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            // Sends the cancel through the same ProcessUpdateJoinRoomRequest path that invites
            // use.
            FIZZSDK.CreateCancelJoinRoomRequest(userId, out IFIZZUpdateJoinRoomRequest request);

            FIZZSDK.ProcessUpdateJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("CancelJoinRoomRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("CancelJoinRoomRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void CancelRoomInviteRequest(string userId, string roomId, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            // Identifies the invite by both userId and roomId. The callback's action is forwarded
            // to ack unchanged.
            FIZZSDK.CreateCancelRoomInviteRequest(userId, roomId, out IFIZZActionRequest request, out IFIZZCancelRoomInviteAction action);

            FIZZSDK.ProcessCancelRoomInviteRequest(request, (request, action, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("CancelRoomInviteRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("CancelRoomInviteRequest_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, action, error);
            });
        }

        public static void SearchRequest(string name, ELVONOSearchType type, out IFIZZSearchRequest request, System.Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            // request is an out parameter and is filled here, before processing starts. The caller
            // keeps that same object and passes it to SearchNextPage to get further pages.
            FIZZSDK.CreateSearchRequest(name, type, out request);
            FIZZSDK.ProcessSearchRequest(request, (req, err) =>
            {
                // Only non-null general errors produce a toast. Search results and other errors
                // are left to ack.
                if (err != null && UIErrorHelper.IsAnyGeneralArror(err))
                {
                    var message = UIErrorHelper.ParseGeneralError(err);

                    ShowToast(message);
                }

                ack?.Invoke(req, err);
            });
        }

        public static void SearchNextPage(IFIZZSearchRequest request, System.Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            // Works on an existing request from SearchRequest rather than creating a new one.
            // Errors are handled the same way as in SearchRequest.
            FIZZSDK.SearchNextPage(request, (req, err) =>
            {
                if (err != null && UIErrorHelper.IsAnyGeneralArror(err))
                {
                    var message = UIErrorHelper.ParseGeneralError(err);

                    ShowToast(message);
                }

                ack?.Invoke(req, err);
            });
        }

        public static string GetUserNick()
        {
            return FIZZSDK.GetUserNick();
        }

        public static string GetUserMood()
        {
            return FIZZSDK.GetUserMood();
        }

        /// <summary>
        /// ack defaults to null, and the toast is shown either way. A caller can change the nick
        /// without a callback and the user still gets feedback.
        /// </summary>
        public static void UpdateProfileNickRequest(string nick, System.Action<IFIZZUpdateProfileRequest, ELVONOError> ack = null)
        {
            FIZZSDK.CreateUpdateProfileNickRequest(nick, out IFIZZUpdateProfileRequest request);

            FIZZSDK.ProcessUpdateProfileRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("UpdateProfileNick_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    // Profile update failure keys end in _Failed, not _Failure. Lookups use the
                    // exact string.
                    message = Registry.localization.GetText("UpdateProfileNick_Failed");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void UpdateProfileMoodRequest(string mood, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            // Mood updates use the same ProcessUpdateProfileRequest as the nick and avatar
            // updates.
            FIZZSDK.CreateUpdateProfileMoodRequest(mood, out IFIZZUpdateProfileRequest request);

            FIZZSDK.ProcessUpdateProfileRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("UpdateProfileMood_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else
                {
                    message = Registry.localization.GetText("UpdateProfileMood_Failed");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void UpdateProfileAvatarRequest(ELVONOAvatarInfo avatarInfo, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            FIZZSDK.CreateUpdateProfileAvatarRequest(avatarInfo, out IFIZZUpdateProfileRequest request);

            FIZZSDK.ProcessUpdateProfileRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("UpdateProfileAvatar_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if(error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomAvatarInvalid)
                {
                    message = Registry.localization.GetText("UpdateAvatr_ErrorCodeRoomAvatarInvalid");
                }
                else
                {
                    message = Registry.localization.GetText("UpdateProfileAvatar_Failure");
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void SetAutoTranslation(bool autoTranslate, System.Action<ELVONOError> ack)
        {
            // Passes ack straight to the SDK, so errors from the translation setting produce no
            // toast.
            FIZZSDK.SetAutoTranslation(autoTranslate, ack);
        }

        public static bool IsAutoTranslationEnabled()
        {
            return FIZZSDK.IsAutoTranslationEnabled();
        }

        /// <summary>
        /// The result tells a caller whether a message is a candidate for TranslateMessageRequest.
        /// </summary>
        public static bool IsTranslatableChatMessageAction(ELVONO.Actions.IFIZZChatMessageAction message)
        {
            return FIZZSDK.IsTranslatableChatMessageAction(message);
        }

        // 发送翻译请求
        public static void TranslateMessageRequest(IFIZZChatMessageAction action, System.Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            // The create call yields only a request and no action. The translated message comes
            // back as ackModel in the callback.
            FIZZSDK.CreateTranslateMessageRequest(action, out IFIZZActionRequest request);

            FIZZSDK.ProcessTranslateMessageRequest(request, (ackRequest, ackModel, ackError) =>
            {
                // The error goes to IsAnyGeneralArror exactly as received. There is no success
                // toast, and only general errors are shown.
                if(UIErrorHelper.IsAnyGeneralArror(ackError))
                {
                    var message = UIErrorHelper.ParseGeneralError(ackError);

                    ShowToast(message);
                }

                ack?.Invoke(ackRequest, ackModel, ackError);
            });
        }

        public static void JoinRoomPublic(string roomId, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // Success shows JoinRoomRequest_Success, which says the room was joined.
            // JoinRoomInviteOnly builds the same request but shows a request-sent text instead.
            FIZZSDK.CreateJoinRoomRequest(roomId, out IFIZZJoinRoomRequest request);

            FIZZSDK.ProcessJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomNotFound)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomNotFound");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomMaxUserLimit)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomMaxUserLimit");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorKickedFromRoom)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_KickedFromRoom");
                }
                else
                {
                    message = error.ErrorMessage;
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void JoinRoomInviteOnly(string roomId, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // Builds exactly the same join request as JoinRoomPublic. The only difference is the
            // choice of texts: success shows JoinRoomReques_RequestSentSuccess, and two more codes
            // get their own text (join not allowed and request declined).
            FIZZSDK.CreateJoinRoomRequest(roomId, out IFIZZJoinRoomRequest request);

            FIZZSDK.ProcessJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("JoinRoomReques_RequestSentSuccess");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomNotFound)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomNotFound");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomMaxUserLimit)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomMaxUserLimit");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomJoinNotAllowed)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomJoinNotAllowed");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorKickedFromRoom)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_KickedFromRoom");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorRoomJoinRequestDeclined)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomJoinRequestDeclined");
                }
                else
                {
                    message = error.ErrorMessage;
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void JoinRoomInviteOnlyPassword(string roomId, string password, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // Uses the password overload of CreateJoinRoomRequest. The one code added over
            // JoinRoomInviteOnly is ErrorCodeRoomJoinInvalidPassword.
            FIZZSDK.CreateJoinRoomRequest(roomId, password, out IFIZZJoinRoomRequest request);

            FIZZSDK.ProcessJoinRoomRequest(request, (request, error) =>
            {
                string message = string.Empty;
                if (error == null)
                {
                    message = Registry.localization.GetText("JoinRoomReques_RequestSentSuccess");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    message = UIErrorHelper.ParseGeneralError(error);
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomNotFound)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomNotFound");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomMaxUserLimit)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomMaxUserLimit");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomJoinNotAllowed)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomJoinNotAllowed");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorCodeRoomJoinInvalidPassword)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomJoinInvalidPassword");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorKickedFromRoom)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_KickedFromRoom");
                }
                else if (error.ErrorCode == ELVONOErrorCode.ErrorRoomJoinRequestDeclined)
                {
                    message = Registry.localization.GetText("JoinRoomRequest_RoomJoinRequestDeclined");
                }
                else
                {
                    message = error.ErrorMessage;
                }

                ShowToast(message);
                ack?.Invoke(request, error);
            });
        }

        public static void CreateJoinTransientRoomRequest(string roomId, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            // Transient rooms use their own create call but the same ProcessJoinRoomRequest as
            // other joins.
            FIZZSDK.CreateJoinTransientRoomRequest(roomId, out IFIZZJoinRoomRequest request);

            FIZZSDK.ProcessJoinRoomRequest(request, (req, err) =>
            {
                var message = string.Empty;
                if (err == null)
                {
                    message = Registry.localization.GetText("JoinTransientRoom_Success");
                }
                else if (UIErrorHelper.IsAnyGeneralArror(err))
                {
                    message = UIErrorHelper.ParseGeneralError(err);
                }
                else if(err.ErrorCode == ELVONOErrorCode.ErrorRoomAlreadyJoined)
                {
                    message = Registry.localization.GetText("ELVONOErrorCode_ErrorRoomAlreadyJoined");
                }
                else if (err.ErrorCode == ELVONOErrorCode.ErrorTransientRoomJoinLimitReached)
                {
                    message = Registry.localization.GetText("ELVONOErrorCode_ErrorTransientRoomJoinLimitReached");
                }
                else
                {
                    // Unmatched codes show the enum member's name from ToString() rather than
                    // ErrorMessage. For example, ErrorCodeRoomNotFound here would be shown as the
                    // text ErrorCodeRoomNotFound.
                    message = err.ErrorCode.ToString();
                }

                ShowToast(message);
                ack?.Invoke(req, err);
            });
        }

        public static List<ELVONO.Models.IFIZZStickerPackItem> GetStickerPacks()
        {
            return FIZZSDK.GetStickerPacks();
        }


        public static void FetchStickers(string packId, Action<List<ELVONO.Models.IFIZZSticker>, ELVONO.Models.ELVONOError> ack)
        {
            // There is no create and process pair here. The SDK takes packId and a callback
            // directly, and the list and error are forwarded after any general-error toast.
            FIZZSDK.FetchStickers(packId, (List<ELVONO.Models.IFIZZSticker> stickerList, ELVONOError error) =>
            {
                if (UIErrorHelper.IsAnyGeneralArror(error))
                {
                    var message = UIErrorHelper.ParseGeneralError(error);

                    ShowToast(message);
                }

                ack?.Invoke(stickerList, error);
            });
        }

        public static ELVONO.Models.IFIZZSticker GetSticker(string stickerId)
        {
            return FIZZSDK.GetSticker(stickerId);
        }

        public static List<string> GetTopicTitles()
        {
            return new();
        }

        public static List<ELVONO.Models.IFIZZTopicItem> GetItemsForTopic(string topicId)
        {
            return new();
        }

        public static bool Shutdown()
        {
            // Returns the SDK's bool and shows no toast, whatever the result.
            return FIZZSDK.Shutdown();
        }

        /// <summary>
        /// Every toast in this class goes through here, and callers may use it directly. When
        /// FIZZUISDK.Instance or its ToastView is null, the message is dropped without an error, so
        /// the wrappers still run when no toast view exists.
        /// </summary>
        public static void ShowToast(string message)
        {
            // && short-circuits, so ToastView is read only after Instance has been found non-null.
            if(FIZZUISDK.Instance != null && FIZZUISDK.Instance.ToastView != null)
            {
                FIZZUISDK.Instance.ToastView.Show(message);
            }
        }

        public static void CreateOrFindUser(string clientSecret, string appId, string gameUserId, FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONOError> ack)
        {
            // Only forwards to FIZZSDKConfig.CreateOrFindUser and shows no toast. The ack's
            // FIZZSDKConfig is the value that Initialize takes.
            FIZZSDKConfig.CreateOrFindUser(clientSecret, appId, gameUserId, sdkConnectEnvironment, ack);
        }
    }
}
