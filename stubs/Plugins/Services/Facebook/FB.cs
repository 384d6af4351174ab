// Stand-in for the Facebook SDK for Unity (Facebook.Unity; an online service these machines lack).
// Nobody is logged in until a login is asked; the login then succeeds with a user made from the
// device id. The graph holds that user and no friends; a shared link gets a post id.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class FB
    {
        private static int _lastPostId;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Before Init this stub answers with an error result, where the Facebook SDK throws
            // because it is not yet loaded.
            if (!IsInitialized)
            {
                callback(new FacebookResult("Facebook is not initialized", null));
                return;
            }

            string userId = Hash("fb-user:" + SystemInfo.deviceUniqueIdentifier).Substring(0, 15);
            AccessToken.CurrentAccessToken = new AccessToken(Hash("fb-token:" + userId), userId, new List<string>(permissions));
            callback(new FacebookResult(null, null));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            if (!IsLoggedIn)
            {
                callback(new FacebookResult("Not logged in", null));
                return;
            }

            Dictionary<string, object> answer = new Dictionary<string, object>();
            // The method and form data are ignored: a query containing "friends" gets an empty
            // list and any other query gets the logged-in user, where the SDK sends the query to
            // the Graph API.
            if (query.Contains("friends"))
            {
                answer["data"] = new List<object>();
            }
            else
            {
                answer["id"] = AccessToken.CurrentAccessToken.UserId;
                answer["name"] = "Facebook user " + AccessToken.CurrentAccessToken.UserId;
            }

            callback(new FacebookResult(null, answer));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            FacebookResult result = IsLoggedIn
                ? new FacebookResult(null, null, AccessToken.CurrentAccessToken.UserId + "_" + (++_lastPostId))
                : new FacebookResult("Not logged in", null);
            Debug.Log("Facebook: shared " + contentURL + " \"" + contentTitle + "\" " + (result.PostId ?? result.Error));
            if (callback != null)
            {
                callback(result);
            }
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
