/*
 * Connects a native iOS layer to the managed event dispatcher for profile events. Five extern
 * registration functions, linked from the app binary, each accept one function pointer.
 * RegisterCallbacks hands them the five static handlers below, wrapped in private delegates that
 * fix their signatures. When native code later invokes a pointer with a string, the matching
 * handler forwards that string unchanged to a static method on ELVONOClientEventDispatcher. The
 * class keeps no state, so RegisterCallbacks is the only step needed before profile events can
 * arrive.
 */
using System.Runtime.InteropServices;
using AOT;
using UnityEngine;
using ELVONO.Bridge;

namespace ELVONO.Events.iOS
{
    public class FIZZiOSProfileListener
    {
        /// <summary>
        /// Each delegate gives one native function pointer its shape: no return value and a single
        /// string argument, which the marshaller converts from the native string.
        /// </summary>
        private delegate void UpdateProfileDelegate(string profile);
        private delegate void ProfilesFetchedDelegate(string profiles);
        private delegate void ProfileNickUpdateDelegate(string nick);
        private delegate void ProfileAvatarUpdateDelegate(string avatar);
        private delegate void ProfileMoodUpdateDelegate(string mood);

        /// <summary>
        /// __Internal resolves the symbol from code statically linked into the app. EntryPoint pins
        /// the linked name, so renaming the C# method does not change which symbol is used.
        /// </summary>
        [DllImport ("__Internal", EntryPoint = "_RegisterUpdateProfileCallback")]
        static extern void _RegisterUpdateProfileCallback(UpdateProfileDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterProfilesFetchedCallback")]
        static extern void _RegisterProfilesFetchedCallback(ProfilesFetchedDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterProfileNickUpdateCallback")]
        static extern void _RegisterProfileNickUpdateCallback(ProfileNickUpdateDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterProfileMoodUpdateCallback")]
        static extern void _RegisterProfileMoodUpdateCallback(ProfileMoodUpdateDelegate callback);

        [DllImport ("__Internal", EntryPoint = "_RegisterProfileAvatarUpdateCallback")]
        static extern void _RegisterProfileAvatarUpdateCallback(ProfileAvatarUpdateDelegate callback);

        public FIZZiOSProfileListener()
        {

        }

        public void RegisterCallbacks()
        {
            _RegisterUpdateProfileCallback(UpdateProfile);
            _RegisterProfilesFetchedCallback(ProfilesFetched);
            _RegisterProfileNickUpdateCallback(ProfileNickUpdate);
            _RegisterProfileAvatarUpdateCallback(ProfileAvatarUpdate);
            _RegisterProfileMoodUpdateCallback(ProfileMoodUpdate);
        }

        /// <summary>
        /// Ahead-of-time compiled builds need MonoPInvokeCallback on a static method before it can
        /// be marshalled to a native function pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(UpdateProfileDelegate))]
        protected static void UpdateProfile(string profiles)
        {
            ELVONOClientEventDispatcher.OnUpdateProfile(profiles);
        }

        [MonoPInvokeCallback(typeof(ProfilesFetchedDelegate))]
        protected static void ProfilesFetched(string profiles)
        {
            ELVONOClientEventDispatcher.OnProfilesFetched(profiles);
        }

        [MonoPInvokeCallback(typeof(ProfileNickUpdateDelegate))]
        protected static void ProfileNickUpdate(string nick)
        {
            ELVONOClientEventDispatcher.OnProfileNickUpdate(nick);
        }

        [MonoPInvokeCallback(typeof(ProfileMoodUpdateDelegate))]
        protected static void ProfileMoodUpdate(string status)
        {
            ELVONOClientEventDispatcher.OnProfileMoodUpdate(status);
        }

        [MonoPInvokeCallback(typeof(ProfileAvatarUpdateDelegate))]
        protected static void ProfileAvatarUpdate(string avatar)
        {
            ELVONOClientEventDispatcher.OnProfileAvatarUpdate(avatar);
        }
    }
}
