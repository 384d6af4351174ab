/*
 * Lazily creates one shared manager that, once Init has subscribed it to the ELVONO connection
 * events, raises the UI SDK-synced event on every connect. On disconnect it calls Reset, which
 * does nothing.
 */
using ELVONO.UI.Core;

using ELVONO.Events;

namespace ELVONO.UI.Core
{
    public class SyncManager
    {
        private static SyncManager s_syncManager;

        #region Public

        private SyncManager()
        {

        }


        public static SyncManager SharedInstance()
        {
            if (s_syncManager == null)
            {
                s_syncManager = new SyncManager();
            }
            return s_syncManager;
        }

        private void Reset()
        {
        }


        private void IsSynched()
        {
            UIEvents.OnSdkSynched();
        }


        #endregion Public

        #region Init

        public void Init()
        {
            // Each call to Init adds another pair of handlers, so calling it twice raises the
            // synced event twice per connect.
            ELVONOEvents.OnElvonoConnected += OnElvonoConnected;
            ELVONOEvents.OnElvonoDisconnected += OnElvonoDisconnected;
        }

        #endregion Init

        #region Events

        private void OnElvonoDisconnected()
        {
            Reset();
        }

        private void OnElvonoConnected()
        {
            IsSynched();
        }

        #endregion Events
    }
}
