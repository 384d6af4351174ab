/*
 * Relays iOS search results from native code to managed code. RegisterCallbacks passes two static
 * methods to native registration functions. When native code calls one of them, the result and
 * request strings go unchanged to the matching ELVONOClientEventDispatcher search method, and no
 * results arrive before RegisterCallbacks runs.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using AOT;

using ELVONO.Bridge;

namespace ELVONO.Events.iOS
{
    public class FIZZiOSSearchListener
    {
        [DllImport("__Internal", EntryPoint = "_RegisterSearchUserResultCallback")]
        private static extern void _RegisterSearchUserResultCallback(SearchUserResultDelegate callback);

        [DllImport("__Internal", EntryPoint = "_RegisterSearchRoomResultCallback")]
        private static extern void _RegisterSearchRoomResultCallback(SearchRoomResultDelegate callback);

        /// <summary>
        /// Both callbacks take two strings, the result and then the request, and forward them in
        /// that order.
        /// </summary>
        delegate void SearchUserResultDelegate(string result, string request);
        static SearchUserResultDelegate SearchUserResultCallBack;

        delegate void SearchRoomResultDelegate(string result, string request);
        static SearchRoomResultDelegate SearchRoomResultCallBack;

        public FIZZiOSSearchListener()
        {

        }

        public void RegisterCallbacks()
        {
            _RegisterSearchUserResultCallback(SearchUserResult);
            _RegisterSearchRoomResultCallback(SearchRoomResult);
        }

        /// <summary>
        /// Static and marked MonoPInvokeCallback so that native code can call it under
        /// ahead-of-time compilation.
        /// </summary>
        [MonoPInvokeCallback(typeof(SearchUserResultDelegate))]
        protected static void SearchUserResult(string result, string request)
        {
            ELVONOClientEventDispatcher.OnSearchUserResult(result, request);
        }

        [MonoPInvokeCallback(typeof(SearchRoomResultDelegate))]
        protected static void SearchRoomResult(string result, string request)
        {
            ELVONOClientEventDispatcher.OnSearchRoomResult(result, request);
        }
    }
}
