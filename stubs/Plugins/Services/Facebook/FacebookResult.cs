// Stand-in for the Facebook SDK for Unity's result types (an online service these machines lack).
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public class FacebookResult : ILoginResult, IGraphResult, IShareResult
    {
        public FacebookResult(string error, IDictionary<string, object> resultDictionary, string postId = null)
        {
            Error = error;
            ResultDictionary = resultDictionary;
            PostId = postId;
            AccessToken = error == null ? AccessToken.CurrentAccessToken : null;
            RawResult = resultDictionary != null ? Newtonsoft.Json.JsonConvert.SerializeObject(resultDictionary) : string.Empty;
        }

        public string Error { get; private set; }

        /// <summary>
        /// This is always false in this stub, where the SDK sets it when the user closes a login or
        /// share dialog without finishing.
        /// </summary>
        public bool Cancelled
        {
            get { return false; }
        }

        public string RawResult { get; private set; }

        public AccessToken AccessToken { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string PostId { get; private set; }
    }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId, List<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }
}
