/*
 * Relays chat room events from the native iOS layer into the managed ELVONOClientEventDispatcher.
 * The extern functions are registration hooks compiled into the app binary. RegisterCallbacks
 * passes each hook a static handler wrapped in a matching private delegate, and from then on
 * native code calls those handlers directly. Each handler forwards its single string argument to
 * one dispatcher method without parsing or checking it, so decoding the payload belongs to the
 * dispatcher and its subscribers. The class has no fields, so creating an instance does nothing
 * until RegisterCallbacks is called.
 */
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;
using ELVONO.Bridge;

namespace ELVONO.Events.iOS
{
    public class FIZZiOSRoomActionListener
    {
        /// <summary>
        /// Each delegate gives one native function pointer its managed signature: no return value
        /// and one string argument, which the marshaller converts from the native string. The
        /// native code must call the pointer with exactly this shape, and a mismatch in argument
        /// count or type is not detected at compile time.
        /// </summary>
        private delegate void RoomHistoryUpdateDelegate(string roomId);
        private delegate void CustomActionDelegate(string action);
        private delegate void StickerActionDelegate(string action);
        private delegate void ChatMessageActionDelegate(string action);
        private delegate void KickUserActionDelegate(string action);
        private delegate void AppKickedUserActionDelegate(string action);
        private delegate void JoinRoomActionDelegate(string action);
        private delegate void JoinRoomRequestActionDelegate(string action);
        private delegate void LeaveRoomActionDelegate(string action);
        private delegate void AppRemovedUserActionDelegate(string action);
        private delegate void UpdateRoomNameActionDelegate(string action);
        private delegate void UpdateRoomPasswordActionDelegate(string action);
        private delegate void UpdateRoomSettingsActionDelegate(string action);
        private delegate void UpdateRoomLimitActionDelegate(string action);
        private delegate void UpdateRoomAvatarActionDelegate(string action);
        private delegate void UpdateProfileActionDelegate(string action);
        private delegate void RoomInviteActionDelegate(string action);
        private delegate void CancelRoomInviteActionDelegate(string action);
        private delegate void TranslateChatMessageActionsDelegate(string action);
        private delegate void AdminRejectedRequestActionDelegate(string action);
        private delegate void UserCanceledRequestActionDelegate(string action);
        private delegate void UserRejectedInviteActionDelegate(string action);

        /// <summary>
        /// Every extern here resolves against __Internal, meaning symbols statically linked into
        /// the iOS app, so each named entry point must exist in that native code. EntryPoint names
        /// the symbol explicitly, so the C# name and the linked name can change independently.
        /// </summary>
        [DllImport ("__Internal", EntryPoint = "_RegisterRoomHistoryUpdateCallback")]
        static extern void _RegisterRoomHistoryUpdateCallback(RoomHistoryUpdateDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterCustomActionCallback")]
        static extern void _RegisterCustomActionCallback(CustomActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterStickerActionCallback")]
        static extern void _RegisterStickerActionCallback(StickerActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterChatMessageActionCallback")]
        static extern void _RegisterChatMessageActionCallback(ChatMessageActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterKickUserActionCallback")]
        static extern void _RegisterKickUserActionCallback(KickUserActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterAppKickedUserActionCallback")]
        static extern void _RegisterAppKickedUserActionCallback(AppKickedUserActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterJoinRoomActionCallback")]
        static extern void _RegisterJoinRoomActionCallback(JoinRoomActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterJoinRoomRequestActionCallback")]
        static extern void _RegisterJoinRoomRequestActionCallback(JoinRoomRequestActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterLeaveRoomActionCallback")]
        static extern void _RegisterLeaveRoomActionCallback(LeaveRoomActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterAppRemovedUserActionCallback")]
        static extern void _RegisterAppRemovedUserActionCallback(AppRemovedUserActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateRoomNameActionCallback")]
        static extern void _RegisterUpdateRoomNameActionCallback(UpdateRoomNameActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateRoomPasswordActionCallback")]
        static extern void _RegisterUpdateRoomPasswordActionCallback(UpdateRoomPasswordActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateRoomSettingsActionCallback")]
        static extern void _RegisterUpdateRoomSettingsActionCallback(UpdateRoomSettingsActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateRoomLimitActionCallback")]
        static extern void _RegisterUpdateRoomLimitActionCallback(UpdateRoomLimitActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateRoomAvatarActionCallback")]
        static extern void _RegisterUpdateRoomAvatarActionCallback(UpdateRoomAvatarActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateProfileActionCallback")]
        static extern void _RegisterUpdateProfileActionCallback(UpdateProfileActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterRoomInviteActionCallback")]
        static extern void _RegisterRoomInviteActionCallback(RoomInviteActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterCancelRoomInviteActionCallback")]
        static extern void _RegisterCancelRoomInviteActionCallback(CancelRoomInviteActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterTranslateChatMessageActionsCallback")]
        static extern void _RegisterTranslateChatMessageActionsCallback(TranslateChatMessageActionsDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterAdminRejectedRequestActionCallback")]
        static extern void _RegisterAdminRejectedRequestActionCallback(AdminRejectedRequestActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUserCanceledRequestActionCallback")]
        static extern void _RegisterUserCanceledRequestActionCallback(UserCanceledRequestActionDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterUserRejectedInviteActionCallback")]
        static extern void _RegisterUserRejectedInviteActionCallback(UserRejectedInviteActionDelegate callback);

        /// <summary>
        /// The constructor sets up nothing, and instances differ in no way; all forwarding depends
        /// on RegisterCallbacks running afterwards.
        /// </summary>
        public FIZZiOSRoomActionListener()
        {

        }

        /// <summary>
        /// Passing a method group creates a delegate, and the marshaller turns that delegate into a
        /// function pointer for the native registration function to receive.
        /// </summary>
        public void RegisterCallbacks()
        {
            // The registrations are independent calls with no shared state, so their order only
            // decides which hook is installed first.
            _RegisterRoomHistoryUpdateCallback(RoomHistoryUpdate);
            _RegisterCustomActionCallback(CustomAction);
            _RegisterStickerActionCallback(StickerAction);
            _RegisterChatMessageActionCallback(ChatMessageAction);
            _RegisterKickUserActionCallback(KickUserAction);
            _RegisterAppKickedUserActionCallback(AppKickedUserAction);
            _RegisterJoinRoomActionCallback(JoinRoomAction);
            _RegisterJoinRoomRequestActionCallback(JoinRoomRequestAction);
            _RegisterLeaveRoomActionCallback(LeaveRoomAction);
            _RegisterAppRemovedUserActionCallback(AppRemovedUserAction);
            _RegisterUpdateRoomNameActionCallback(UpdateRoomNameAction);
            _RegisterUpdateRoomPasswordActionCallback(UpdateRoomPasswordAction);
            _RegisterUpdateRoomSettingsActionCallback(UpdateRoomSettingsAction);
            _RegisterUpdateRoomLimitActionCallback(UpdateRoomLimitAction);
            _RegisterUpdateRoomAvatarActionCallback(UpdateRoomAvatarAction);
            _RegisterRoomInviteActionCallback(RoomInviteAction);
            _RegisterCancelRoomInviteActionCallback(CancelRoomInviteAction);
            _RegisterTranslateChatMessageActionsCallback(TranslateChatMessageActions);
            _RegisterAdminRejectedRequestActionCallback(AdminRejectedRequestAction);
            _RegisterUserCanceledRequestActionCallback(UserCanceledRequestAction);
            _RegisterUserRejectedInviteActionCallback(UserRejectedInviteAction);
        }

        /// <summary>
        /// The payload is named as a room id rather than an action. Like the others, it is passed
        /// through as received, so a null or empty value reaches the dispatcher untouched.
        /// </summary>
        [MonoPInvokeCallback(typeof(RoomHistoryUpdateDelegate))]
        protected static void RoomHistoryUpdate(string roomId)
        {
            ELVONOClientEventDispatcher.OnRoomHistoryUpdate(roomId);
        }

        /// <summary>
        /// Handlers are static because a native function pointer carries no object reference.
        /// MonoPInvokeCallback marks the method so an ahead-of-time build can produce a
        /// native-callable entry for it.
        /// </summary>
        [MonoPInvokeCallback(typeof(CustomActionDelegate))]
        protected static void CustomAction(string action)
        {
            ELVONOClientEventDispatcher.OnCustomAction(action);
        }

        [MonoPInvokeCallback(typeof(StickerActionDelegate))]
        protected static void StickerAction(string action)
        {
            ELVONOClientEventDispatcher.OnStickerAction(action);
        }

        [MonoPInvokeCallback(typeof(ChatMessageActionDelegate))]
        protected static void ChatMessageAction(string action)
        {
            ELVONOClientEventDispatcher.OnChatMessageAction(action);
        }

        /// <summary>
        /// Kicks arrive through two hooks, this one and AppKickedUserAction, and each maps to its
        /// own dispatcher method. Listeners therefore tell them apart by which event fires, not by
        /// inspecting the string here.
        /// </summary>
        [MonoPInvokeCallback(typeof(KickUserActionDelegate))]
        protected static void KickUserAction(string action)
        {
            ELVONOClientEventDispatcher.OnKickUserAction(action);
        }

        [MonoPInvokeCallback(typeof(AppKickedUserActionDelegate))]
        protected static void AppKickedUserAction(string action)
        {
            ELVONOClientEventDispatcher.OnAppKickedUserAction(action);
        }

        /// <summary>
        /// Joining and asking to join are separate hooks feeding separate dispatcher methods, and
        /// this class never converts one into the other.
        /// </summary>
        [MonoPInvokeCallback(typeof(JoinRoomActionDelegate))]
        protected static void JoinRoomAction(string action)
        {
            ELVONOClientEventDispatcher.OnJoinRoomAction(action);
        }

        [MonoPInvokeCallback(typeof(JoinRoomRequestActionDelegate))]
        protected static void JoinRoomRequestAction(string action)
        {
            ELVONOClientEventDispatcher.OnJoinRoomRequestAction(action);
        }

        /// <summary>
        /// Leaving and AppRemovedUserAction below are kept distinct as well; this handler reports
        /// only what native code sends to the leave hook.
        /// </summary>
        [MonoPInvokeCallback(typeof(LeaveRoomActionDelegate))]
        protected static void LeaveRoomAction(string action)
        {
            ELVONOClientEventDispatcher.OnLeaveRoomAction(action);
        }

        [MonoPInvokeCallback(typeof(AppRemovedUserActionDelegate))]
        protected static void AppRemovedUserAction(string action)
        {
            ELVONOClientEventDispatcher.OnAppRemovedUserAction(action);
        }

        /// <summary>
        /// From here on, each of the five room update handlers has its own hook and dispatcher
        /// method. Nothing in this class compares old and new values or merges updates.
        /// </summary>
        [MonoPInvokeCallback(typeof(UpdateRoomNameActionDelegate))]
        protected static void UpdateRoomNameAction(string action)
        {
            ELVONOClientEventDispatcher.OnUpdateRoomNameAction(action);
        }

        /// <summary>
        /// The password update payload is forwarded as received; this class keeps no copy and logs
        /// nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(UpdateRoomPasswordActionDelegate))]
        protected static void UpdateRoomPasswordAction(string action)
        {
            ELVONOClientEventDispatcher.OnUpdateRoomPasswordAction(action);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomSettingsActionDelegate))]
        protected static void UpdateRoomSettingsAction(string action)
        {
            ELVONOClientEventDispatcher.OnUpdateRoomSettingsAction(action);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomLimitActionDelegate))]
        protected static void UpdateRoomLimitAction(string action)
        {
            ELVONOClientEventDispatcher.OnUpdateRoomLimitAction(action);
        }

        [MonoPInvokeCallback(typeof(UpdateRoomAvatarActionDelegate))]
        protected static void UpdateRoomAvatarAction(string action)
        {
            ELVONOClientEventDispatcher.OnUpdateRoomAvatarAction(action);
        }

        /// <summary>
        /// Invites and their cancellation use separate hooks, so a cancel event reaches the
        /// dispatcher whether or not an invite event came first. No pairing happens here.
        /// </summary>
        [MonoPInvokeCallback(typeof(RoomInviteActionDelegate))]
        protected static void RoomInviteAction(string action)
        {
            ELVONOClientEventDispatcher.OnRoomInviteAction(action);
        }

        [MonoPInvokeCallback(typeof(CancelRoomInviteActionDelegate))]
        protected static void CancelRoomInviteAction(string action)
        {
            ELVONOClientEventDispatcher.OnCancelRoomInviteAction(action);
        }

        /// <summary>
        /// The parameter name is plural, yet it is still one string handed to the dispatcher whole;
        /// nothing here splits it into several actions.
        /// </summary>
        [MonoPInvokeCallback(typeof(TranslateChatMessageActionsDelegate))]
        protected static void TranslateChatMessageActions(string actions)
        {
            ELVONOClientEventDispatcher.OnTranslateChatMessageActions(actions);
        }

        /// <summary>
        /// Three outcomes each get their own callback: an admin rejecting a request, a user
        /// cancelling one, and a user rejecting an invite. Each can therefore be handled without
        /// checking a status field.
        /// </summary>
        [MonoPInvokeCallback(typeof(AdminRejectedRequestActionDelegate))]
        protected static void AdminRejectedRequestAction(string action)
        {
            ELVONOClientEventDispatcher.OnAdminRejectedRequestAction(action);
        }

        [MonoPInvokeCallback(typeof(UserCanceledRequestActionDelegate))]
        protected static void UserCanceledRequestAction(string action)
        {
            ELVONOClientEventDispatcher.OnUserCanceledRequestAction(action);
        }

        /// <summary>
        /// Like every handler here, it runs on the thread the native code calls from, and nothing
        /// switches to Unity's main thread before the dispatcher is invoked.
        /// </summary>
        [MonoPInvokeCallback(typeof(UserRejectedInviteActionDelegate))]
        protected static void UserRejectedInviteAction(string action)
        {
            ELVONOClientEventDispatcher.OnUserRejectedInviteAction(action);
        }
    }
}
