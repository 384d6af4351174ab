// Stand-in for Firebase Cloud Messaging (a push service these machines lack): when it starts it
// issues this device's registration token; no push service reaches this machine, so no message
// ever arrives.
using System;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        internal static void Start()
        {
            if (TokenReceived != null)
            {
                TokenReceived(null, new TokenReceivedEventArgs("device-token-" + Environment.MachineName));
            }
        }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; private set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message)
        {
            Message = message;
        }

        public FirebaseMessage Message { get; private set; }
    }

    public sealed class FirebaseMessage
    {
        public string From { get; set; }
    }
}
