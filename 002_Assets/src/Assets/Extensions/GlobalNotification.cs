/*
 * Connects Firebase Cloud Messaging to PlayFab push delivery. Init subscribes to Firebase's token
 * and message events, then checks Firebase dependencies asynchronously and logs an error if they
 * are not available. When Firebase provides a registration token, the token is stored in a static
 * field and sent straight away to PlayFab's Android push registration. That request asks PlayFab
 * to send back a confirmation notification, and success or failure is only logged. Incoming
 * messages are only logged with their sender.
 */
using Firebase.Messaging;
using PlayFab;
using PlayFab.ClientModels;
using System.Linq;
using UnityEngine;

namespace Assets.Extensions
{
    public class GlobalNotification
    {
        public static ISN_DeviceToken Tocken { get; private set; }
        public static bool IsInited = false;
        public static bool IsTockenSendedToServer = false;

        private static string _pushToken;

        public static void Init()
        {
            if (!IsInited)
            {
                // Both handlers are attached before the dependency check starts, so they are
                // already subscribed when the check begins.
                FirebaseMessaging.TokenReceived += OnTokenReceived;
                FirebaseMessaging.MessageReceived += OnMessageReceived;          
                // The continuation only logs: a status of Available leads to no action, and any
                // other status is reported as an error.
                Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
                    Firebase.DependencyStatus dependencyStatus = task.Result;
                    if(dependencyStatus == Firebase.DependencyStatus.Available)
                    {
                    }
                    else
                    {
                        UnityEngine.Debug.LogError(string.Format(
                          "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                    }
                  });
            }            
        }

        public static void TryToRegisterGlobalPushNotification()
        {
        }

        private static void OnTokenReceived(object sender, TokenReceivedEventArgs token)
        {
            UnityEngine.Debug.Log("PlayFab: Received Registration Token: " + token.Token);
            // The token is stored before registering because RegisterForPush reads it from this
            // field rather than taking it as a parameter.
            _pushToken = token.Token;
            RegisterForPush();
        }

        private static void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            UnityEngine.Debug.Log("PlayFab: Received a new message from: " + e.Message.From);
        }

        private static void RegisterForPush()
        {
            // SendPushNotificationConfirmation asks PlayFab to push ConfirmationMessage to the
            // device once registration succeeds, which checks the token end to end.
            var request = new AndroidDevicePushNotificationRegistrationRequest
            {
                DeviceToken = _pushToken,
                SendPushNotificationConfirmation = true,
                ConfirmationMessage = "Push notifications registered successfully"
            };
            // PlayFab invokes one of the two callbacks, and neither one retries, so after a
            // failure nothing is registered until another token event arrives.
            PlayFabClientAPI.AndroidDevicePushNotificationRegistration(request, OnPfAndroidReg, OnPfFail);
        }

        private static void OnPfAndroidReg(AndroidDevicePushNotificationRegistrationResult result)
        {
            UnityEngine.Debug.Log("PlayFab: Push Registration Successful");
        }

        private static void OnPfFail(PlayFabError error)
        {
            UnityEngine.Debug.Log("PlayFab: api error: " + error.GenerateErrorReport());
        }
    }
}
