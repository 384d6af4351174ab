// Stand-in for the Kongregate mobile SDK (namespace Kongregate; an online service these machines
// lack). The player is a guest; analytics events and purchase reports are recorded nowhere; the
// Kongregate window cannot open here.
using System.Collections.Generic;
using UnityEngine;

namespace Kongregate
{
    public class KongregateAPI
    {
        private static KongregateAPI _api;

        private KongregateAPI()
        {
            Analytics = new AnalyticsServices();
            Mobile = new MobileServices();
            Services = new UserServices();
        }

        public AnalyticsServices Analytics { get; private set; }

        public MobileServices Mobile { get; private set; }

        public UserServices Services { get; private set; }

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
    }

    public class AnalyticsServices
    {
        public void AddEvent(string name, Dictionary<string, object> fields)
        {
        }

        public void StartPurchase(string productId, int quantity, Dictionary<string, object> fields)
        {
        }

        public void FinishPurchase(string resultCode, string transactionId, Dictionary<string, object> fields, string dataSignature = null)
        {
        }
    }

    public class MobileServices
    {
        public void OpenKongregateWindow()
        {
            Debug.Log("Kongregate: the Kongregate window is not available on this machine");
        }
    }

    public class UserServices
    {
        public bool IsGuest()
        {
            return true;
        }

        public long GetUserId()
        {
            return 0;
        }

        public string GetUsername()
        {
            return "Guest";
        }
    }
}
