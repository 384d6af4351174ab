/*
 * The player's identity towards the game server: logs the device in through PlayFab, links a
 * social account to the player, resolves ids of other users (social ids, public data) and lets the
 * player choose between two linked accounts. Requests that wait for data carry a QueryId that the
 * server sends back, so each answer reaches the callback of its own request.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Message;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Keeps the callbacks of pending queries by query id; the data answers find their callback
    /// through it, while the other ServerAnswer methods act directly on the shared Toolbox state.
    /// </summary>
    public class UserDataManager
    {
        /// <summary>
        /// Counter behind NextQueryId: it starts at 0, so the first query sent carries "1", the
        /// next "2", and so on for the lifetime of this instance.
        /// </summary>
        private int _lastQueryId;
        /// <summary>
        /// An entry is added before its request is sent and stays until an answer carrying the same
        /// query id comes back.
        /// </summary>
        private readonly Dictionary<string, Action<List<FriendableItem_Proto>>> _usersDataCallbacks = new Dictionary<string, Action<List<FriendableItem_Proto>>>();
        /// <summary>
        /// Same rule as the users-data callbacks, for the special-id queries.
        /// </summary>
        private readonly Dictionary<string, Action<List<UserSpecialIdData_Proto>>> _specialIdCallbacks = new Dictionary<string, Action<List<UserSpecialIdData_Proto>>>();

        /// <summary>
        /// Social ids come first, then the device id, then the internal id.
        /// </summary>
        private static readonly List<UserIdType> _userIdPriority = new List<UserIdType>
        {
            UserIdType.USER_INTERNAL_ID,
            UserIdType.USER_NICKNAME,
            UserIdType.USER_PLAYFAB_DEVICE_ID,
            UserIdType.USER_KONGREGATE_ID,
            UserIdType.USER_FACEBOOK_ID
        };

        #region Login

        /// <summary>
        /// The device identifier serves as the PlayFab custom id; CreateAccount = true lets PlayFab
        /// create an account when none exists for it, so the first launch and later ones take the
        /// same path. The callback gets the device id, the PlayFab id and the session ticket, in
        /// that order.
        /// </summary>
        public void LoginDevice(Action<string, string, string> loggedInCallback)
        {
            var deviceId = SystemInfo.deviceUniqueIdentifier;
            PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = deviceId, CreateAccount = true },
                result =>
                {
                    if (loggedInCallback != null)
                    {
                        loggedInCallback(deviceId, result.PlayFabId, result.SessionTicket);
                    }
                },
                error =>
                {
                    // On failure the callback is not called at all; only the error report is
                    // passed on under the user module.
                    SystemInformationController.Error(MessageModule.USER, UserError.USER_VALIDATE_ERROR, error.GenerateErrorReport());
                });
        }

        /// <summary>
        /// Stops the RPC dispatcher before the current connection is closed, then shows the
        /// lost-connection state; nothing here reconnects.
        /// </summary>
        public void ForceCloseSessionBecauseOfSameIdConnectedServerAnswer()
        {
            RPCDispatcher.Instance.Stop();
            MonoSingleton<Toolbox>.Instance.CloseCurrentConnection();
            SystemInformationController.LostConnection();
        }

        #endregion

        #region Social accounts

        /// <summary>
        /// Only sends the request; any reward and the network's log-in follow in
        /// AuthoriseInSocialServerAnswer once the server answers.
        /// </summary>
        public void AuthoriseInSocial(UserId_Proto socialId, bool isAuthorising)
        {
            var message = new UserMessage_Proto
            {
                Function = UserFunction.USER_AUTORISE_IN_SOCIAL,
                UserId = socialId,
                IsAuthorising = isAuthorising
            };
            RPCDispatcher.Instance.SendDataMessage(MessageModule.USER, message);
        }

        /// <summary>
        /// The first link of a social account brings the reward the admin data sets for it; then
        /// the social network's manager tells that the player is logged in.
        /// </summary>
        public void AuthoriseInSocialServerAnswer(UserId_Proto socialId, bool isAuthorising)
        {
            var toolbox = MonoSingleton<Toolbox>.Instance;
            // An answer that is not authorising, has no id, or comes before player data exists
            // changes no flag, gives no reward and logs nothing in.
            if (!isAuthorising || socialId == null || toolbox.PlayerObserverData == null || toolbox.PlayerObserverData.PlayerData == null)
            {
                return;
            }

            // The flag is set before the reward is dropped, so each network's reward is given at
            // most once: a second Facebook answer finds FirstTimeAuthorisedInFacebook true and
            // reward stays null.
            var flags = toolbox.PlayerObserverData.PlayerData.Flags;
            List<Requirement> reward = null;
            if (socialId.Type == UserIdType.USER_FACEBOOK_ID && !flags.FirstTimeAuthorisedInFacebook)
            {
                flags.FirstTimeAuthorisedInFacebook = true;
                reward = toolbox.AdminData.PlayerDataType.RewardForAutorisingInFacebook;
            }
            else if (socialId.Type == UserIdType.USER_KONGREGATE_ID && !flags.FirstTimeAuthorisedInKongregate)
            {
                flags.FirstTimeAuthorisedInKongregate = true;
                reward = toolbox.AdminData.PlayerDataType.RewardForAutorisingInKongregate;
            }

            // Reward stays null when the network was already linked or the id type is neither
            // Facebook nor Kongregate; otherwise each requirement is dropped and collected at the
            // origin.
            if (reward != null)
            {
                for (int i = 0; i < reward.Count; i++)
                {
                    toolbox.RequirementsManager.DropAndCollect(reward[i], Vector3.zero, false);
                }
            }

            // Runs whether or not a reward was given, so a repeated link still logs the network's
            // manager in.
            if (socialId.Type == UserIdType.USER_FACEBOOK_ID)
            {
                toolbox.AllSocialNetworksManager.FacebookManager.MakeLogIn();
            }
            else if (socialId.Type == UserIdType.USER_KONGREGATE_ID)
            {
                toolbox.AllSocialNetworksManager.KongregateManager.MakeLogIn();
            }
        }

        public void RefreshFriendsUsingSocialServerAnswer(List<FriendableItem_Proto> friends)
        {
            // When no friends manager exists yet, the friend list is dropped.
            var friendsManager = MonoSingleton<Toolbox>.Instance.FriendsManager;
            if (friendsManager != null)
            {
                friendsManager.GetAllFriendsServerAnswer(friends);
            }
        }

        #endregion

        #region Linked accounts

        /// <summary>
        /// The server found another account linked to the id the player logged in with: the
        /// player chooses which one to keep.
        /// </summary>
        public void GetLinkedAccountsServerAnswer(UserId_Proto linkedAccountId, UserLinkedAccountData_Proto linkedAccountData)
        {
            // Builds a summary of the account now loaded (level, now as last played time, and
            // experience, coin and crystal counts) to show beside the linked one; player data and
            // all three resources must exist, since the Find results are read without a check.
            var toolbox = MonoSingleton<Toolbox>.Instance;
            var playerData = toolbox.PlayerObserverData.PlayerData;
            var resources = toolbox.PlayerObserverData.ResourceItems;
            var resourceTypes = toolbox.AdminData.ResourceTypes;
            var currentAccountData = new UserLinkedAccountData_Proto
            {
                TypeOfUserId = UserIdType.USER_PLAYFAB_DEVICE_ID,
                Level = playerData.Level,
                LastPlayedTime = TimeUtils.CalculateNowTime(),
                ExpirienceCount = resources.Find(resourceTypes.ExpirienceType).Count,
                CoinsCount = resources.Find(resourceTypes.CoinsType).Count,
                CrystallsCount = resources.Find(resourceTypes.CrystallsType).Count
            };

            // The current account, identified by its internal id, goes first in the dialog item
            // and the linked account second.
            var dialog = SelectAccountDialogController.CreateDialog(new SelectAccountDialogItem(new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = playerData.Id }, currentAccountData, linkedAccountId, linkedAccountData));
            dialog.Instantiate();
        }

        public void SelectOneOfLinkedAccounts(UserId_Proto selectedAccountId, UserId_Proto declinedAccountId)
        {
            // Names both accounts: the one to keep as UserId and the declined one as
            // IdOfUserToDelete.
            var message = new UserMessage_Proto
            {
                Function = UserFunction.USER_SELECT_ONE_OF_LINKED_ACCOUNTS,
                UserId = selectedAccountId,
                IdOfUserToDelete = declinedAccountId
            };
            RPCDispatcher.Instance.SendDataMessage(MessageModule.USER, message);
        }

        /// <summary>
        /// The chosen account is now the player's: its farm is loaded again from the server.
        /// </summary>
        public void SelectOneOfLinkedAccountsServerAnswer(UserId_Proto selectedAccountId)
        {
            MonoSingleton<Toolbox>.Instance.GoHome();
        }

        #endregion

        #region Other users

        public void GetUsersData(List<UserId_Proto> usersIds, Action<List<FriendableItem_Proto>> callback)
        {
            // The callback is stored before the message is sent, so its entry already exists when
            // the answer arrives; a null callback is stored too, and its answer only removes the
            // entry.
            var queryId = NextQueryId();
            _usersDataCallbacks[queryId] = callback;

            var message = new UserMessage_Proto
            {
                Function = UserFunction.USER_GET_USERS_DATA,
                QueryId = queryId
            };
            // Each id is wrapped in a FriendableItem with only Id set, so the answer can carry the
            // rest of each user's data; an empty list still sends a query.
            for (int i = 0; i < usersIds.Count; i++)
            {
                message.ListOfFriendableData.Add(new FriendableItem_Proto { Id = usersIds[i] });
            }
            RPCDispatcher.Instance.SendDataMessage(MessageModule.USER, message);
        }

        public void GetUsersDataServerAnswer(List<FriendableItem_Proto> usersData, string queryId)
        {
            Action<List<FriendableItem_Proto>> callback;
            // Answers with a null or unknown query id are ignored. The entry is removed before the
            // callback runs, so a repeated answer finds nothing and the callback can start a new
            // query with a fresh id.
            if (queryId != null && _usersDataCallbacks.TryGetValue(queryId, out callback))
            {
                _usersDataCallbacks.Remove(queryId);
                if (callback != null)
                {
                    callback(usersData);
                }
            }
        }

        public void GetUserIdOfSpecialType(List<UserId_Proto> usersIds, List<UserIdType> typesOfIds, Action<List<UserSpecialIdData_Proto>> callback)
        {
            var queryId = NextQueryId();
            _specialIdCallbacks[queryId] = callback;

            var message = new UserMessage_Proto
            {
                Function = UserFunction.USER_GET_SPECIAL_USER_ID,
                QueryId = queryId
            };
            // The request holds one entry per input id, each with one output id per requested
            // type, only Type set; for 2 users and 2 types that is 2 entries of 2 output ids each.
            for (int i = 0; i < usersIds.Count; i++)
            {
                var specialIdData = new UserSpecialIdData_Proto { InputId = usersIds[i] };
                for (int j = 0; j < typesOfIds.Count; j++)
                {
                    specialIdData.OutputIds.Add(new UserId_Proto { Type = typesOfIds[j] });
                }
                message.SpecialIdData.Add(specialIdData);
            }
            RPCDispatcher.Instance.SendDataMessage(MessageModule.USER, message);
        }

        public void GetUserIdOfSpecialTypeServerAnswer(List<UserSpecialIdData_Proto> specialIdData, string queryId)
        {
            Action<List<UserSpecialIdData_Proto>> callback;
            // Matches answers to callbacks by the same rules as GetUsersDataServerAnswer.
            if (queryId != null && _specialIdCallbacks.TryGetValue(queryId, out callback))
            {
                _specialIdCallbacks.Remove(queryId);
                if (callback != null)
                {
                    callback(specialIdData);
                }
            }
        }

        /// <summary>
        /// 1 when the second type of id is preferred to the first, -1 when the first is, 0 when equal.
        /// </summary>
        public int CompareUserIdPriority(UserIdType firstType, UserIdType secondType)
        {
            // IndexOf gives -1 for a type missing from the list, so it ranks below the internal
            // id. Example: device id (2) against Facebook id (4) gives 1, so Facebook wins.
            var first = _userIdPriority.IndexOf(firstType);
            var second = _userIdPriority.IndexOf(secondType);
            return second > first ? 1 : (second < first ? -1 : 0);
        }

        #endregion

        private string NextQueryId()
        {
            // The counter is raised before formatting, so ids start at "1"; they go out as text
            // because QueryId is a string.
            _lastQueryId++;
            return _lastQueryId.ToString();
        }
    }
}
