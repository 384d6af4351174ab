/*
 * Receives every room action callback from the Java listener interface and forwards the raw string
 * to the same-named static method on the event dispatcher. Nothing here parses, filters or
 * reorders calls. The dispatcher is called on whichever thread the Java side uses to invoke the
 * proxy, because no marshalling to Unity's main thread happens here.
 */
using ELVONO.Bridge.Android;

namespace ELVONO.Events.Android
{
    internal class ELVONOAndroidRoomActionListener : JavaInterfaceProxy
    {
        /// <summary>
        /// AndroidJavaProxy matches Java calls to C# methods by name. Renaming any method below
        /// means the Java call no longer reaches it.
        /// </summary>
        internal ELVONOAndroidRoomActionListener() : base("com.elvono.sdk.engine.unity.listener.IFIZZUnityRoomActionListener")
        {
        }

        /// <summary>
        /// Every handler has the same shape: one string in, passed unchanged to one dispatcher
        /// call.
        /// </summary>
        public void onChatMessageAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnChatMessageAction(action);
        }

        public void onKickUserAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnKickUserAction(action);
        }

        public void onAppKickedUserAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnAppKickedUserAction(action);
        }

        public void onJoinRoomAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnJoinRoomAction(action);
        }

        public void onJoinRoomRequestAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnJoinRoomRequestAction(action);
        }

        public void onLeaveRoomAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnLeaveRoomAction(action);
        }

        public void onAppRemovedUserAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnAppRemovedUserAction(action);
        }

        public void onCustomAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnCustomAction(action);
        }

        public void onStickerAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnStickerAction(action);
        }

        /// <summary>
        /// Room name, password, settings, limit and avatar changes each arrive on their own
        /// callback. The dispatcher decides how each one is handled.
        /// </summary>
        public void onUpdateRoomNameAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUpdateRoomNameAction(action);
        }

        public void onUpdateRoomPasswordAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUpdateRoomPasswordAction(action);
        }

        public void onUpdateRoomSettingsAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUpdateRoomSettingsAction(action);
        }

        public void onUpdateRoomLimitAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUpdateRoomLimitAction(action);
        }

        public void onUpdateRoomAvatarAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUpdateRoomAvatarAction(action);
        }
        
        public void onRoomInviteAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnRoomInviteAction(action);
        }

        public void onCancelRoomInviteAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnCancelRoomInviteAction(action);
        }

        /// <summary>
        /// This callback carries a batch of translated message actions in one string, not a single
        /// action.
        /// </summary>
        public void onTranslateChatMessageActions(string actions)
        {
            Bridge.ELVONOClientEventDispatcher.OnTranslateChatMessageActions(actions);
        }

        public void onAdminRejectedRequestAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnAdminRejectedRequestAction(action);
        }

        public void onUserCanceledRequestAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUserCanceledRequestAction(action);
        }

        public void onUserRejectedInviteAction(string action)
        {
            Bridge.ELVONOClientEventDispatcher.OnUserRejectedInviteAction(action);
        }

        /// <summary>
        /// Unlike the other handlers, this passes a room id rather than an action payload.
        /// </summary>
        public void onRoomHistoryUpdate(string roomId)
        {
            Bridge.ELVONOClientEventDispatcher.OnRoomHistoryUpdate(roomId);
        }
    }
}
