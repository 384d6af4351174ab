/*
 * Receives room events from the Android plugin and passes each one straight to
 * ELVONOClientEventDispatcher. The constructor gives JavaInterfaceProxy the name of the Java
 * listener interface. Every public method forwards its single string argument unchanged to the
 * dispatcher handler for the same event, so this class does no parsing or checking.
 */
using UnityEngine;
using ELVONO.Bridge.Android;
using ELVONO.Bridge;
using System;
using ELVONO.Models;
using ELVONO;
using ELVONO.Utils;
using ELVONO.Models.Impl;
using ELVONO.FIZZJSON;

namespace ELVONO.Events.Android
{
    class ELVONOAndroidRoomListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidRoomListener()
            : base("com.elvono.sdk.engine.unity.listener.IFIZZUnityRoomListener")
        {

        }

        public void onRoomJoined(String room)
        {
            ELVONOClientEventDispatcher.OnRoomJoined(room);
        }

        public void onRoomCreated(String room)
        {
            ELVONOClientEventDispatcher.OnRoomCreated(room);
        }

        public void onMemberListUpdated(String room)
        {
            ELVONOClientEventDispatcher.OnMemberListUpdated(room);
        }

        public void onUnreadStatusUpdated(String room)
        {
            ELVONOClientEventDispatcher.OnUnreadStatusUpdated(room);
        }

        public void onRoomActive(String room)
        {
            ELVONOClientEventDispatcher.OnRoomActive(room);
        }

        public void onRoomInviteReceived(String room)
        {
            ELVONOClientEventDispatcher.OnRoomInviteReceived(room);
        }

        public void onRoomDeleted(String room)
        {
            ELVONOClientEventDispatcher.OnRoomDeleted(room);
        }

        public void onRoomLeft(String room)
        {
            ELVONOClientEventDispatcher.OnRoomLeft(room);
        }

        /// <summary>
        /// Unlike the other callbacks, this one carries the pending join room request info rather
        /// than a room value. It is still forwarded exactly as received.
        /// </summary>
        public void onPendingJoinRoomRequestsUpdated(String arrPendingJoinRoomRequestInfo)
        {
            ELVONOClientEventDispatcher.OnPendingJoinRoomRequestsUpdated(arrPendingJoinRoomRequestInfo);
        }

        public void onJoinRequestUpdated(String room)
        {
            ELVONOClientEventDispatcher.OnJoinRequestUpdated(room);
        }
    }
}
