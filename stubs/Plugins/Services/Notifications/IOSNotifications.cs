// Stand-in for Stan's Assets iOS native notification types (a device service these machines lack):
// permission requests and badges are recorded nowhere, cancelling every notification is printed to
// the log, and nothing is ever received.
using System;
using UnityEngine;

public class BaseIOSFeaturePreview : MonoBehaviour
{
}

public class ISN_DeviceToken
{
    public string TokenString { get; private set; }
}

public class ISN_LocalNotification
{
    public int Badges { get; private set; }
}

public class ISN_LocalNotificationsController
{
    public static event Action<ISN_LocalNotification> OnLocalNotificationReceived;

    public void RequestNotificationPermissions()
    {
    }

    public void CancelAllLocalNotifications()
    {
        Debug.Log("[Notification] CancelAll");
    }

    public void ApplicationIconBadgeNumber(int badges)
    {
    }
}

namespace SA.Common.Pattern
{
    public static class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }

                return _instance;
            }
        }
    }
}

namespace SA.Foundation.Utility
{
    public static class SA_IdFactory
    {
        private static int _lastId;

        public static int NextId
        {
            get { return ++_lastId; }
        }
    }
}
