/*
 * Receives profile callbacks from the Java listener interface and forwards each string argument to
 * the dispatcher method with the same name. No parsing or filtering happens here, so whatever
 * format the Java side sends reaches the dispatcher as is.
 */
using ELVONO.Bridge.Android;

namespace ELVONO.Events.Android
{
    internal class ELVONOAndroidProfileListener : JavaInterfaceProxy
    {
        /// <summary>
        /// The C# method names must match the interface's method names, because the proxy
        /// dispatches calls by name.
        /// </summary>
        internal ELVONOAndroidProfileListener() : base("com.elvono.sdk.engine.unity.listener.IFIZZUnityProfileListener")
        {
        }

        /// <summary>
        /// Single and batch profile events both arrive as one string each.
        /// </summary>
        public void onUpdateProfile(string profiles)
        {
            Bridge.ELVONOClientEventDispatcher.OnUpdateProfile(profiles);
        }

        public void onProfilesFetched(string profiles)
        {
            Bridge.ELVONOClientEventDispatcher.OnProfilesFetched(profiles);
        }

        public void onProfileNickUpdate(string nick)
        {
            Bridge.ELVONOClientEventDispatcher.OnProfileNickUpdate(nick);
        }

        public void onProfileMoodUpdate(string status)
        {
            Bridge.ELVONOClientEventDispatcher.OnProfileMoodUpdate(status);
        }

        public void onProfileAvatarUpdate(string avatar)
        {
            Bridge.ELVONOClientEventDispatcher.OnProfileAvatarUpdate(avatar);
        }
    }
}
