using System;
using Kongregate;

namespace Assets.Entities
{
    /// <summary>
    /// Менеджер соц сети Kongregate: SDK, вход игрока и его id.
    /// </summary>
    public class KongregateManager
    {
        #region events
        public event Action OnLogIn;
        public event Action OnLogCancel;
        public event Action OnLogOut;
        #endregion

        /// <summary>
        /// Kongregate SDK (analytics, purchases reports, the Kongregate window).
        /// </summary>
        public KongregateAPI API
        {
            get { return KongregateAPI.GetAPI(); }
        }

        /// <summary>
        /// Kongregate id of the player, null for a guest.
        /// </summary>
        public UserId_Proto Id
        {
            get
            {
                if (!IsLoggedIn())
                {
                    return null;
                }
                return new UserId_Proto { Type = UserIdType.USER_KONGREGATE_ID, Value = API.Services.GetUserId().ToString() };
            }
        }

        public void Initialise()
        {
            API.SetEventBundleListener(HandleKongregateEvent);
            if (IsLoggedIn())
            {
                if (OnLogIn != null)
                {
                    OnLogIn();
                }
            }
            else if (OnLogCancel != null)
            {
                OnLogCancel();
            }
        }

        public bool IsLoggedIn()
        {
            return !API.Services.IsGuest();
        }

        /// <summary>
        /// The player signs in through the Kongregate window; a guest stays logged out.
        /// </summary>
        public void LogIn()
        {
            API.Mobile.OpenKongregateWindow();
            if (!IsLoggedIn() && OnLogCancel != null)
            {
                OnLogCancel();
            }
        }

        /// <summary>
        /// A player signed in to Kongregate (from any Kongregate window) is linked on the server.
        /// </summary>
        private void HandleKongregateEvent(string eventName, string eventBundle)
        {
            if (eventName == KongregateAPI.KONGREGATE_EVENT_USER_CHANGED && IsLoggedIn())
            {
                Toolbox.Instance.UserDataManager.AuthoriseInSocial(Id, true);
            }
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

        /// <summary>
        /// Kongregate gives no picture of its users: the item keeps its inner avatar.
        /// </summary>
        public void GetAvatar(FriendableItem item)
        {
            item.MakeUpdate();
        }
    }
}
