/*
 * Connects room notifications from the native iOS layer to managed code. RegisterCallbacks passes
 * one static method per notification to a native registration function. When native code later
 * calls one of those methods, it forwards the string it received unchanged to the matching
 * ELVONOClientEventDispatcher method. Nothing reaches managed code until RegisterCallbacks has
 * run, and the constructor does no setup of its own.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using AOT;

using ELVONO.Bridge;

namespace ELVONO.Events.iOS
{
	public class FIZZiOSRoomListener
	{
        /// <summary>
        /// Each delegate type gives the signature that native code calls back with, here a single
        /// string argument, and it is also the type named by the matching MonoPInvokeCallback
        /// attribute.
        /// </summary>
        delegate void RoomJoinedDelegate(string room);
        static RoomJoinedDelegate RoomJoinedCallback;

        delegate void RoomCreatedDelegate(string room);
        static RoomCreatedDelegate RoomCreatedCallback;

        delegate void MemberListUpdatedDelegate(string room);
        static MemberListUpdatedDelegate MemberListUpdatedCallback;

        delegate void UnreadStatusUpdatedDelegate(string room);
        static UnreadStatusUpdatedDelegate UnreadStatusUpdatedCallback;

        delegate void RoomActiveDelegate(string room);
        static RoomActiveDelegate RoomActiveCallback;

        delegate void RoomInviteReceivedDelegate(string room);
        static RoomInviteReceivedDelegate RoomInviteReceivedCallback;

        delegate void RoomLeftDelegate(string room);
        static RoomLeftDelegate RoomLeftCallback;

        delegate void RoomDeletedDelegate(string room);
        static RoomDeletedDelegate RoomDeletedCallback;

        /// <summary>
        /// Its argument goes to OnPendingJoinRoomRequestsUpdated rather than to a per-room
        /// dispatcher method.
        /// </summary>
        delegate void PendingJoinRoomRequestsDelegate(string arrRoomJoinRequest);
        static PendingJoinRoomRequestsDelegate PendingJoinRoomRequestsCallback;
        
        delegate void JoinRequestUpdatedDelegate(string room);
        static JoinRequestUpdatedDelegate JoinRequestUpdatedCallback;

        /// <summary>
        /// The "__Internal" name binds these functions to native code linked statically into the
        /// iOS app rather than to a separately loaded library, and each one receives a single
        /// managed delegate.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "_RegisterRoomJoinedCallback")]
        private static extern void _RegisterRoomJoinedCallback(RoomJoinedDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterRoomCreatedCallback")]
        private static extern void _RegisterRoomCreatedCallback(RoomCreatedDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterMemberListUpdatedCallback")]
        private static extern void _RegisterMemberListUpdatedCallback(MemberListUpdatedDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterUnreadStatusUpdatedCallback")]
        private static extern void _RegisterUnreadStatusUpdatedCallback(UnreadStatusUpdatedDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterRoomActiveCallback")]
        private static extern void _RegisterRoomActiveCallback(RoomActiveDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterRoomInviteReceivedCallback")]
        private static extern void _RegisterRoomInviteReceivedCallback(RoomInviteReceivedDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterRoomDeletedCallback")]
        private static extern void _RegisterRoomDeletedCallback(RoomDeletedDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterRoomLeftCallback")]
        private static extern void _RegisterRoomLeftCallback(RoomLeftDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterPendingJoinRoomRequestsUpdatedCallback")]
        private static extern void _RegisterPendingJoinRoomRequestsUpdatedCallback(PendingJoinRoomRequestsDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterJoinRequestUpdatedCallback")]
        private static extern void _RegisterJoinRequestUpdatedCallback(JoinRequestUpdatedDelegate callback);

        /// <summary>
        /// Does nothing, so constructing the listener delivers no events until RegisterCallbacks is
        /// called.
        /// </summary>
        public FIZZiOSRoomListener()
        {

        }

        /// <summary>
        /// Each call converts a static method to its delegate type and passes it to the native
        /// function with the matching name. Adding a notification therefore needs a delegate type,
        /// an extern, a static handler with the attribute, and a line here.
        /// </summary>
        public void RegisterCallbacks()
        {
            _RegisterRoomJoinedCallback(RoomJoined);
            _RegisterRoomCreatedCallback(RoomCreated);
            _RegisterMemberListUpdatedCallback(MemberListUpdated);
            _RegisterUnreadStatusUpdatedCallback(UnreadStatusUpdated);
            _RegisterRoomActiveCallback(RoomActive);
            _RegisterRoomInviteReceivedCallback(RoomInviteReceived);
            _RegisterRoomLeftCallback(RoomLeft);
            _RegisterRoomDeletedCallback(RoomDeleted);
            _RegisterPendingJoinRoomRequestsUpdatedCallback(PendingJoinRoomRequests);
            _RegisterJoinRequestUpdatedCallback(JoinRequestUpdated);
        }

        /// <summary>
        /// MonoPInvokeCallback marks the method as callable from native code under ahead-of-time
        /// compilation, which is why every handler here is static. The attribute must name the
        /// delegate type the method was registered as.
        /// </summary>
        [MonoPInvokeCallback(typeof(RoomJoinedDelegate))]
		protected static void RoomJoined (string room)
		{
            // The room arrives as a string and is forwarded without inspection, so a null from
            // native code reaches the dispatcher as null.
            ELVONOClientEventDispatcher.OnRoomJoined(room);
		}

        [MonoPInvokeCallback(typeof(RoomCreatedDelegate))]
        protected static void RoomCreated(string room)
        {
            ELVONOClientEventDispatcher.OnRoomCreated(room);
        }

        [MonoPInvokeCallback(typeof(MemberListUpdatedDelegate))]
        protected static void MemberListUpdated(string room)
        {
            ELVONOClientEventDispatcher.OnMemberListUpdated(room);
        }

        [MonoPInvokeCallback(typeof(UnreadStatusUpdatedDelegate))]
        protected static void UnreadStatusUpdated(string room)
        {
            ELVONOClientEventDispatcher.OnUnreadStatusUpdated(room);
        }

        [MonoPInvokeCallback(typeof(RoomActiveDelegate))]
        protected static void RoomActive(string room)
        {
            ELVONOClientEventDispatcher.OnRoomActive(room);
        }

        [MonoPInvokeCallback(typeof(RoomInviteReceivedDelegate))]
        protected static void RoomInviteReceived(string room)
        {
            ELVONOClientEventDispatcher.OnRoomInviteReceived(room);
        }

        [MonoPInvokeCallback(typeof(RoomDeletedDelegate))]
        protected static void RoomDeleted(string room)
        {
            ELVONOClientEventDispatcher.OnRoomDeleted(room);
        }

        [MonoPInvokeCallback(typeof(RoomLeftDelegate))]
        protected static void RoomLeft(string room)
        {
            ELVONOClientEventDispatcher.OnRoomLeft(room);
        }

        [MonoPInvokeCallback(typeof(PendingJoinRoomRequestsDelegate))]
        protected static void PendingJoinRoomRequests(string arrPendingJoinRoomRequestInfo)
        {
            // The native string is passed on unchanged, and this class does no parsing of it.
            ELVONOClientEventDispatcher.OnPendingJoinRoomRequestsUpdated(arrPendingJoinRoomRequestInfo);
        }

        [MonoPInvokeCallback(typeof(JoinRequestUpdatedDelegate))]
        protected static void JoinRequestUpdated(string room)
        {
            ELVONOClientEventDispatcher.OnJoinRequestUpdated(room);
        }
	}
}
