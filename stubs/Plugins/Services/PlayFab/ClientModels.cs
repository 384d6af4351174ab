// Stand-in for the PlayFab client SDK's request and result models (an online service these
// machines lack): the fields the game and its login fill or read.
namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest
    {
        public string AndroidDeviceId;
        public bool CreateAccount;
    }

    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public string SessionTicket;
        public bool NewlyCreated;
    }

    public class AndroidDevicePushNotificationRegistrationRequest
    {
        public string DeviceToken;
        public bool SendPushNotificationConfirmation;
        public string ConfirmationMessage;
    }

    public class AndroidDevicePushNotificationRegistrationResult
    {
    }

    public class ValidateGooglePlayPurchaseRequest
    {
        public string CurrencyCode;
        public uint PurchasePrice;
        public string ReceiptJson;
        public string Signature;
    }

    public class ValidateGooglePlayPurchaseResult
    {
    }
}
