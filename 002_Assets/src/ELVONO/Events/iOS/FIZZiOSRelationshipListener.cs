/*
 * Forwards two relationship events from native iOS code to ELVONOClientEventDispatcher.
 * RegisterCallbacks hands each static handler to its native registration function, and each
 * handler relays its call, with or without a string, unchanged.
 */
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;
using ELVONO.Bridge;

namespace ELVONO.Events.iOS
{
    public class FIZZiOSRelationshipListener
    {
        /// <summary>
        /// Unlike the other delegate, this one carries no argument, so the availability signal
        /// reaches the dispatcher with no payload.
        /// </summary>
        private delegate void RelationshipsAvailableDelegate();
        private delegate void RelationshipsChangedDelegate(string response);

        [DllImport ("__Internal", EntryPoint = "_RegisterRelationshipsAvailableCallback")]
        static extern void _RegisterRelationshipsAvailableCallback(RelationshipsAvailableDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterRelationshipsChangedCallback")]
        static extern void _RegisterRelationshipsChangedCallback(RelationshipsChangedDelegate callback);

        public FIZZiOSRelationshipListener()
        {

        }

        public void RegisterCallbacks()
        {
            _RegisterRelationshipsAvailableCallback(RelationshipsAvailable);
            _RegisterRelationshipsChangedCallback(RelationshipsChanged);
        }

        [MonoPInvokeCallback(typeof(RelationshipsAvailableDelegate))]
        protected static void RelationshipsAvailable()
        {
            ELVONOClientEventDispatcher.OnRelationshipsAvailable();
        }

        /// <summary>
        /// Runs on whatever thread the native code calls it from; nothing here switches to Unity's
        /// main thread.
        /// </summary>
        [MonoPInvokeCallback(typeof(RelationshipsChangedDelegate))]
        protected static void RelationshipsChanged(string updatedRelations)
        {
            ELVONOClientEventDispatcher.OnRelationshipsChanged(updatedRelations);
        }
    }
}
