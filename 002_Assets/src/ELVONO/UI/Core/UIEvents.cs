/*
 * Events of the chat UI itself.
 */
using System;

namespace ELVONO.UI.Core
{
    public static class UIEvents
    {
        /// <summary>
        /// Fired when the SDK has connected and its data is in step with the service.
        /// </summary>
        public static Action OnSdkSynched = delegate { };
    }
}
