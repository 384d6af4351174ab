// Stand-in for the PlayFab client SDK's error type and error codes (an online service these
// machines lack).
using System.Collections.Generic;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        InvalidParams,
        InvalidReceipt
    }

    public class PlayFabError
    {
        public PlayFabError(PlayFabErrorCode error, string errorMessage)
        {
            Error = error;
            ErrorMessage = errorMessage;
            ErrorDetails = new Dictionary<string, List<string>>();
        }

        public PlayFabErrorCode Error { get; private set; }

        public string ErrorMessage { get; private set; }

        public Dictionary<string, List<string>> ErrorDetails { get; private set; }

        public string GenerateErrorReport()
        {
            return Error + ": " + ErrorMessage;
        }
    }
}
