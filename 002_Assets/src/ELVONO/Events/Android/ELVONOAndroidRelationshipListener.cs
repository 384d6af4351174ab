/*
 * Relays relationship callbacks from the Java listener interface to the dispatcher. The first
 * callback signals availability without data, and the second passes the changed relations as a raw
 * string.
 */
using ELVONO.Bridge.Android;

namespace ELVONO.Events.Android
{
    internal class ELVONOAndroidRelationshipListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidRelationshipListener() : base("com.elvono.sdk.engine.unity.listener.IFIZZUnityRelationshipListener")
        {
        }

        public void onRelationshipsAvailable()
        {
            Bridge.ELVONOClientEventDispatcher.OnRelationshipsAvailable();
        }

        public void onRelationshipsChanged(string updatedRelations)
        {
            Bridge.ELVONOClientEventDispatcher.OnRelationshipsChanged(updatedRelations);
        }
    }
}
