// Stand-in for the PlayFab client SDK's PlayFabClientAPI (an online service these machines lack).
// A login makes the player's id and session ticket from the device or custom id it is given; push
// registration is accepted and recorded nowhere; ValidateGooglePlayPurchase accepts a receipt
// only for an order that the store (the Unity IAP stand-in) answered as paid, for that product.
using System;
using System.Security.Cryptography;
using System.Text;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.AndroidDeviceId, request.CreateAccount, resultCallback, errorCallback);
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Login(request.CustomId, request.CreateAccount, resultCallback, errorCallback);
        }

        /// <summary>
        /// Only checks that a token is given; nothing is registered for push, unlike the real call.
        /// </summary>
        public static void AndroidDevicePushNotificationRegistration(AndroidDevicePushNotificationRegistrationRequest request, Action<AndroidDevicePushNotificationRegistrationResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (string.IsNullOrEmpty(request.DeviceToken))
            {
                errorCallback(new PlayFabError(PlayFabErrorCode.InvalidParams, "DeviceToken is required"));
                return;
            }

            resultCallback(new AndroidDevicePushNotificationRegistrationResult());
        }

        /// <summary>
        /// Signature, CurrencyCode and PurchasePrice are ignored; a receipt passes only for an
        /// order this process's store stub answered paid, not by asking Google Play.
        /// </summary>
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            Newtonsoft.Json.Linq.JObject receipt = null;
            try
            {
                receipt = Newtonsoft.Json.Linq.JObject.Parse(request.ReceiptJson ?? string.Empty);
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }

            if (receipt == null || !UnityEngine.Purchasing.StoreController.IsPaid((string)receipt["orderId"], (string)receipt["productId"]))
            {
                errorCallback(new PlayFabError(PlayFabErrorCode.InvalidReceipt, "The store did not answer this order as paid"));
                return;
            }

            resultCallback(new ValidateGooglePlayPurchaseResult());
        }

        /// <summary>
        /// Unlike the real SDK, which calls PlayFab's servers and answers later, this stub answers
        /// at once on the caller's thread, ignores createAccount and never reports a new account.
        /// </summary>
        private static void Login(string id, bool createAccount, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (string.IsNullOrEmpty(id))
            {
                errorCallback(new PlayFabError(PlayFabErrorCode.InvalidParams, "An id is required to log in"));
                return;
            }

            string playFabId = Hash("player:" + id).Substring(0, 16);
            resultCallback(new LoginResult
            {
                PlayFabId = playFabId,
                SessionTicket = playFabId + "-" + Hash("ticket:" + id).Substring(0, 32),
                NewlyCreated = false
            });
        }

        private static string Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }
    }
}
