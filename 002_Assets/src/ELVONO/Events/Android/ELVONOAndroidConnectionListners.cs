/*
 * Receives connection and service-state callbacks from the Java listener interface and hands each
 * one straight to the static event dispatcher with the same name. Events without data take no
 * arguments, and the service events pass their JSON string through untouched.
 */
using ELVONO.Bridge.Android;

namespace ELVONO.Events.Android
{
    internal class ELVONOAndroidConnectionListners : JavaInterfaceProxy
    {
        /// <summary>
        /// AndroidJavaProxy routes Java calls to C# methods by name, so each method here must keep
        /// the exact name used by the interface.
        /// </summary>
        internal ELVONOAndroidConnectionListners() : base("com.elvono.sdk.engine.unity.listener.IFIZZUnityConnectionListener")
        {
        }

        public void onElvonoConnected()
        {
            Bridge.ELVONOClientEventDispatcher.OnElvonoConnected();
        }

        public void onElvonoDisconnected()
        {
            Bridge.ELVONOClientEventDispatcher.OnElvonoDisconnected();
        }
    
        /// <summary>
        /// The JSON string is forwarded unparsed. Parsing belongs to the dispatcher.
        /// </summary>
        public void onServiceActive(string json)
        {
            Bridge.ELVONOClientEventDispatcher.OnServiceActive(json);
        }

        public void onServiceSuspensionImminent(string json)
        {
            Bridge.ELVONOClientEventDispatcher.OnServiceSuspensionImminent(json);
        }

        public void onServiceSuspended(string json)
        {
            Bridge.ELVONOClientEventDispatcher.OnServiceSuspended(json);
        }
    }
}
