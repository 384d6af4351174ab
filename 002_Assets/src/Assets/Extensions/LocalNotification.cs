/*
 * Schedules, clears and counts local notifications through the ISN_LocalNotificationsController
 * singleton and the AN_ Android notification API. Init resets the badge counter, requests
 * permission and subscribes to received notifications, each of which adds its badges to the app
 * icon count. CreateLocalNotification localizes a text key, optionally formats it with further
 * localized keys, and builds a notification with a fixed title. On Android O and later it creates
 * a high-importance channel once, then schedules the notification as an alarm after the given
 * number of seconds and returns its new id. Clear cancels everything on both sides and sets the
 * badge to zero.
 */
using SA.Common.Pattern;
using SA.Foundation.Utility;
using SA.Android.App;
using SA.Android.OS;
using SA.Android.SupportV4.App;
using UnityEngine;
using System;

namespace Assets.Extensions
{
    public class LocalNotification : BaseIOSFeaturePreview
    {

        static int _bargesCount = 0;
        private const string _soundName = "morkwa.wav";
        static int _notifyId = 0;
        static Texture2D _icon = null;
        static AN_NotificationChannel _notifyChannel = null;

        public static void Init()
        {
            _bargesCount = 0;
            Singleton<ISN_LocalNotificationsController>.Instance.RequestNotificationPermissions();
            ISN_LocalNotificationsController.OnLocalNotificationReceived += LocalNotificationReceived;
        }
        private static int _minTimeToNotify = 7200;

        public static int CreateLocalNotification(string mainPhraseKey, int timeBeforePush, bool playSound, params string[] additionalKeys)
        {
            string mainPhrase = Localization.Get(mainPhraseKey, true);

            // Each additional key is localized and fills the matching {0}, {1} placeholder in
            // order. Extra values are ignored, and a phrase with more placeholders than values
            // makes string.Format throw a FormatException.
            if (additionalKeys.Length > 0)
            {
                string[] parameters = new string[additionalKeys.Length];
                for (int i = 0; i < additionalKeys.Length; i++)
                {
                    parameters[i] = Localization.Get(additionalKeys[i], true);
                }
                mainPhrase = string.Format(mainPhrase, parameters);

            }

            if (_icon == null)
            {
                _icon = Resources.Load<Texture2D>("notifyicon");
            }

            // A fresh id is taken on each call; the same value goes into the request and is
            // returned so the caller can refer to this notification.
            _notifyId = SA_IdFactory.NextId;

            AN_NotificationCompat.Builder buider = new AN_NotificationCompat.Builder();
            buider.SetContentText(mainPhrase);
            
            buider.SetContentTitle("Tiny Tea Paradise");

            // Channels exist only from Android O on. The channel is created once and cached in a
            // static field, so later edits to the channel id, name or description do not reach an
            // already created channel.
            if (AN_Build.VERSION.SDK_INT >= AN_BuildVersionCodes.O)
            {
                if (_notifyChannel == null)
                {
                    _notifyChannel = new AN_NotificationChannel(_channelId, _channelName, AN_NotificationManager.Importance.High);
                    _notifyChannel.Description = _channelDesc;
                    AN_NotificationManager.CreateNotificationChannel(_notifyChannel);
                }

                buider.SetChanelId(_notifyChannel.Id);
            }
            
            AN_AlarmNotificationTrigger alarmTrigger = new AN_AlarmNotificationTrigger();
            // timeBeforePush is in seconds, so 3600 fires the notification one hour after
            // scheduling.
            alarmTrigger.SetDate(TimeSpan.FromSeconds(timeBeforePush));
            var request = new AN_NotificationRequest(_notifyId, buider, alarmTrigger);
            AN_NotificationManager.Schedule(request);

            return _notifyId;
        }

        public static void Clear()
        {
            Singleton<ISN_LocalNotificationsController>.Instance.CancelAllLocalNotifications();
            AN_NotificationManager.UnscheduleAll();
            AN_NotificationManager.CancelAll();
            // Only the displayed badge is set to zero; _bargesCount keeps its total until Init
            // resets it.
            Singleton<ISN_LocalNotificationsController>.Instance.ApplicationIconBadgeNumber(0);
        }

        #region Notification Handler
        private static void LocalNotificationReceived(ISN_LocalNotification notification)
        {
            // Badges accumulate across notifications: two notifications carrying 1 badge each
            // leave the icon showing 2.
            _bargesCount += notification.Badges;
            Singleton<ISN_LocalNotificationsController>.Instance.ApplicationIconBadgeNumber(_bargesCount);
        }
        #endregion
        static private string _channelId = "Tiny Tea Paradise";
        static private string _channelName = "Tiny Tea Paradise";
        static private string _channelDesc = "Tiny Tea Paradise Description";
    }

}
