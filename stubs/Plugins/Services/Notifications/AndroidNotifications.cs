// Stand-in for Stan's Assets Android native notification types (a device service these machines
// lack): this machine is no Android device, so channels are recorded nowhere and a notification
// scheduled is printed to the log.
using System;

namespace SA.Android.OS
{
    public static class AN_Build
    {
        public static class VERSION
        {
            public static int SDK_INT
            {
                // Always 0 in this stub, whereas on Android the real property gives the device's
                // API level, so any comparison with O (26) sees an older device.
                get { return 0; }
            }
        }
    }

    public static class AN_BuildVersionCodes
    {
        public const int O = 26;
    }
}

namespace SA.Android.SupportV4.App
{
    public static class AN_NotificationCompat
    {
        public class Builder
        {
            public string ContentTitle { get; private set; }

            public string ContentText { get; private set; }

            public string ChanelId { get; private set; }

            public void SetContentTitle(string title)
            {
                ContentTitle = title;
            }

            public void SetContentText(string text)
            {
                ContentText = text;
            }

            public void SetChanelId(string chanelId)
            {
                ChanelId = chanelId;
            }
        }
    }
}

namespace SA.Android.App
{
    using SA.Android.SupportV4.App;

    public static class AN_NotificationManager
    {
        public enum Importance
        {
            None,
            Min,
            Low,
            Default,
            High
        }

        /// <summary>
        /// Empty here, so no channel is created, unlike the real call, which registers the channel
        /// with Android.
        /// </summary>
        public static void CreateNotificationChannel(AN_NotificationChannel channel)
        {
        }

        /// <summary>
        /// Only logs, where the real call sets an Android alarm that shows the notification after
        /// the delay.
        /// </summary>
        public static void Schedule(AN_NotificationRequest request)
        {
            UnityEngine.Debug.Log("[Notification] Schedule " + request.Identifier + " in " + request.Trigger.Delay.TotalSeconds + " s: " + request.Content.ContentTitle + ": " + request.Content.ContentText);
        }

        public static void UnscheduleAll()
        {
            UnityEngine.Debug.Log("[Notification] Unschedule all");
        }

        public static void CancelAll()
        {
            UnityEngine.Debug.Log("[Notification] Cancel all shown");
        }
    }

    public class AN_NotificationChannel
    {
        public AN_NotificationChannel(string id, string name, AN_NotificationManager.Importance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public AN_NotificationManager.Importance Importance { get; private set; }

        public string Description { get; set; }
    }

    public class AN_AlarmNotificationTrigger
    {
        public TimeSpan Delay { get; private set; }

        public void SetDate(TimeSpan delay)
        {
            Delay = delay;
        }
    }

    public class AN_NotificationRequest
    {
        public AN_NotificationRequest(int identifier, AN_NotificationCompat.Builder content, AN_AlarmNotificationTrigger trigger)
        {
            Identifier = identifier;
            Content = content;
            Trigger = trigger;
        }

        public int Identifier { get; private set; }

        public AN_NotificationCompat.Builder Content { get; private set; }

        public AN_AlarmNotificationTrigger Trigger { get; private set; }
    }
}
