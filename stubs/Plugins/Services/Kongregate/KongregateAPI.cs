// Stand-in for the Kongregate mobile SDK (namespace Kongregate; an online service these machines
// lack). The player is a guest until the Kongregate window is opened, where the player signs in as
// the one Kongregate user (1001) and the event listener hears that the user changed; analytics
// events and purchase reports are printed to the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Kongregate
{
    public class KongregateAPI
    {
        public const string KONGREGATE_EVENT_USER_CHANGED = "KONGREGATE_EVENT_USER_CHANGED";

        private static KongregateAPI _api;

        private Action<string, string> _eventListener;

        private KongregateAPI()
        {
            Analytics = new AnalyticsServices();
            Mobile = new MobileServices();
            Services = new UserServices();
        }

        public AnalyticsServices Analytics { get; private set; }

        public MobileServices Mobile { get; private set; }

        public UserServices Services { get; private set; }

        /// <summary>
        /// This stub ignores gameId and apiKey and only hands back the shared instance, while the
        /// real SDK uses them to identify the game to Kongregate.
        /// </summary>
        public static KongregateAPI Initialize(long gameId, string apiKey)
        {
            return GetAPI();
        }

        public static KongregateAPI GetAPI()
        {
            if (_api == null)
            {
                _api = new KongregateAPI();
            }

            return _api;
        }

        public void SetEventBundleListener(Action<string, string> listener)
        {
            _eventListener = listener;
        }

        internal void RaiseEvent(string eventName)
        {
            if (_eventListener != null)
            {
                _eventListener(eventName, "{}");
            }
        }
    }

    public class AnalyticsServices
    {
        /// <summary>
        /// Analytics calls here only write to the Unity log; the real SDK sends them to Kongregate.
        /// </summary>
        public void AddEvent(string name, Dictionary<string, object> fields)
        {
            Debug.Log("[Kongregate analytics] AddEvent " + name + " " + Describe(fields));
        }

        public void StartPurchase(string productId, int quantity, Dictionary<string, object> fields)
        {
            Debug.Log("[Kongregate analytics] StartPurchase " + productId + " x" + quantity + " " + Describe(fields));
        }

        public void FinishPurchase(string resultCode, string transactionId, Dictionary<string, object> fields, string dataSignature = null)
        {
            Debug.Log("[Kongregate analytics] FinishPurchase " + resultCode + " " + transactionId + " " + Describe(fields) + (dataSignature != null ? " signature " + dataSignature : string.Empty));
        }

        private static string Describe(Dictionary<string, object> fields)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> pair in fields ?? new Dictionary<string, object>())
            {
                IEnumerable elements = pair.Value is string ? null : pair.Value as IEnumerable;
                pairs.Add(pair.Key + "=" + (elements != null ? "[" + string.Join(", ", elements.Cast<object>()) + "]" : pair.Value));
            }
            return "{" + string.Join(", ", pairs.ToArray()) + "}";
        }
    }

    public class MobileServices
    {
        /// <summary>
        /// Instead of showing Kongregate's window, this stub signs in at once as user 1001 with no
        /// player input.
        /// </summary>
        public void OpenKongregateWindow()
        {
            KongregateAPI.GetAPI().Services.SignIn();
        }
    }

    public class UserServices
    {
        private long _userId;

        internal void SignIn()
        {
            if (_userId != 1001)
            {
                _userId = 1001;
                KongregateAPI.GetAPI().RaiseEvent(KongregateAPI.KONGREGATE_EVENT_USER_CHANGED);
            }
        }

        public bool IsGuest()
        {
            return _userId == 0;
        }

        public long GetUserId()
        {
            return _userId;
        }

        public string GetUsername()
        {
            return IsGuest() ? "Guest" : "Kongregate user " + _userId;
        }
    }
}
