/*
 * Forwards user and room search results from the Android plugin to ELVONOClientEventDispatcher,
 * passing the result and the original request strings through unchanged.
 */
using UnityEngine;
using ELVONO.Bridge.Android;
using ELVONO.Bridge;
using ELVONO.Models;
using ELVONO;
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.Models.Impl;


namespace ELVONO.Events.Android
{
    class ELVONOAndroidSearchListener : JavaInterfaceProxy
    {
        internal ELVONOAndroidSearchListener()
            : base("com.elvono.sdk.engine.unity.listener.IFIZZUnitySearchListener")
        {

        }
        /// <summary>
        /// The dispatcher call keeps the same argument order: result first, then request.
        /// </summary>
        public void onSearchUserResult(string result, string request)
        {
            ELVONOClientEventDispatcher.OnSearchUserResult(result, request);
        }

        public void onSearchRoomResult(string result, string request)
        {
            ELVONOClientEventDispatcher.OnSearchRoomResult(result, request);
        }
    }
}
