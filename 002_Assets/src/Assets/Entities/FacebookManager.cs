/*
 * Wraps the Facebook SDK for login, logout, the player's id, friends' avatars and sharing. A
 * successful SDK login is not announced directly: the id goes to
 * UserDataManager.AuthoriseInSocial, and OnLogIn is raised later through MakeLogIn. Initialise
 * raises OnLogIn only if a session already exists when the SDK finishes starting. Sharing while
 * logged out subscribes a one-shot OnLogIn handler and then logs in. Avatars come from a Graph
 * request and are downloaded in a coroutine run on Toolbox, since this class is not a
 * MonoBehaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Менеджер соц сети Facebook: вход, выход, аватар игрока и публикация событий.
    /// </summary>
    public class FacebookManager
    {
        /// <summary>
        /// Requested at login: the public profile and the friend list.
        /// </summary>
        private static readonly List<string> _readPermissions = new List<string> { "public_profile", "user_friends" };

        #region events
        public event Action OnLogIn;
        public event Action OnLogCancel;
        public event Action OnLogOut;
        #endregion

        /// <summary>
        /// Facebook id of the logged in player, null while logged out.
        /// </summary>
        public UserId_Proto Id
        {
            // Built anew on each read from the current access token.
            get
            {
                if (!IsLoggedIn())
                {
                    return null;
                }
                return new UserId_Proto { Type = UserIdType.USER_FACEBOOK_ID, Value = AccessToken.CurrentAccessToken.UserId };
            }
        }

        public void Initialise()
        {
            // When the SDK is already initialized nothing happens, and OnLogIn is not raised from
            // here.
            if (!FB.IsInitialized)
            {
                FB.Init(() =>
                {
                    if (IsLoggedIn() && OnLogIn != null)
                    {
                        OnLogIn();
                    }
                });
            }
        }

        public bool IsLoggedIn()
        {
            return FB.IsInitialized && FB.IsLoggedIn;
        }

        public void LogIn()
        {
            if (!FB.IsInitialized)
            {
                // Calling LogIn before the SDK has started defers the login: LogIn runs again as
                // the init callback.
                FB.Init(LogIn);
                return;
            }
            FB.LogInWithReadPermissions(_readPermissions, result =>
            {
                // An error, a cancel, or the SDK not reporting a session all count as failure and
                // raise OnLogCancel.
                if (!string.IsNullOrEmpty(result.Error) || result.Cancelled || !FB.IsLoggedIn)
                {
                    SystemInformationController.Debug("Facebook login failed: " + result.Error);
                    if (OnLogCancel != null)
                    {
                        OnLogCancel();
                    }
                    return;
                }
                // Sends the linking to the server with true; LogOut sends false for the same id.
                Toolbox.Instance.UserDataManager.AuthoriseInSocial(Id, true);
            });
        }

        /// <summary>
        /// The server linked the account.
        /// </summary>
        public void MakeLogIn()
        {
            if (OnLogIn != null)
            {
                OnLogIn();
            }
        }

        public void LogOut()
        {
            // Read before FB.LogOut, because afterwards IsLoggedIn is false and Id returns null.
            UserId_Proto id = Id;
            FB.LogOut();
            if (id != null)
            {
                Toolbox.Instance.UserDataManager.AuthoriseInSocial(id, false);
            }
            if (OnLogOut != null)
            {
                OnLogOut();
            }
        }

        /// <summary>
        /// Asks the graph for the picture of the friend's Facebook profile and loads it into the item.
        /// </summary>
        public void GetAvatar(FriendableItem item)
        {
            // Every path ends in MakeUpdate, whether or not an avatar was loaded, so listeners on
            // the item always hear back.
            if (!IsLoggedIn() || item.Id == null || item.Id.Type != UserIdType.USER_FACEBOOK_ID)
            {
                item.MakeUpdate();
                return;
            }
            // With redirect=false the Graph API answers with JSON holding data.url instead of the
            // image, so the url is read from the result dictionary.
            FB.API(item.Id.Value + "/picture?type=normal&redirect=false", HttpMethod.GET, result =>
            {
                object data;
                string url = null;
                if (string.IsNullOrEmpty(result.Error) && result.ResultDictionary != null
                    && result.ResultDictionary.TryGetValue("data", out data) && data is IDictionary<string, object>)
                {
                    object urlObject;
                    if ((data as IDictionary<string, object>).TryGetValue("url", out urlObject))
                    {
                        url = urlObject as string;
                    }
                }
                if (string.IsNullOrEmpty(url))
                {
                    item.MakeUpdate();
                }
                else
                {
                    Toolbox.Instance.StartCoroutine(LoadAvatar(url, item));
                }
            });
        }

        private IEnumerator LoadAvatar(string url, FriendableItem item)
        {
            WWW www = new WWW(url);
            yield return www;
            // On a download error the item keeps its previous avatar but is still updated.
            if (string.IsNullOrEmpty(www.error))
            {
                item.Avatar = www.texture;
            }
            item.MakeUpdate();
        }

        /// <summary>
        /// Публикует событие игры в ленте игрока.
        /// </summary>
        public void API_ShareEvent(string title, string description, string pictureUrl)
        {
            if (!IsLoggedIn())
            {
                // The handler stays on OnLogIn until some login raises it, so a cancelled login
                // leaves the share waiting for the next one.
                OnLogIn += ShareAfterLogIn(title, description, pictureUrl);
                LogIn();
                return;
            }
            // The picture URL is passed both as the shared link and as its picture.
            FB.ShareLink(new Uri(pictureUrl), title, description, new Uri(pictureUrl), result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    SystemInformationController.Debug("Facebook share failed: " + result.Error);
                }
            });
        }

        /// <summary>
        /// The lambda unsubscribes itself through its own variable, so it shares once. The variable
        /// is declared as null first because a lambda cannot refer to a variable inside that
        /// variable's own initializer.
        /// </summary>
        private Action ShareAfterLogIn(string title, string description, string pictureUrl)
        {
            Action share = null;
            share = () =>
            {
                OnLogIn -= share;
                API_ShareEvent(title, description, pictureUrl);
            };
            return share;
        }
    }
}
