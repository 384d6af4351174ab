// Stand-in for the game server: the USER answers about other users and social accounts. Users' data
// are the other players' that the asked ids name; a user's id of another type is the one the server
// knows. A social account that has its own game account (Data/linked_accounts.json) is answered with
// that account's data for the player to choose one; once chosen, or once linked, the social account
// is the player's, and the player's data say it was linked. The farm served after the social account's
// own is chosen has that account's level, coins, crystals and experience.
using System.Collections.Generic;
using System.IO;
using Assets.Entities;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private class LinkedAccount
        {
            public UserId_Proto Id;
            public UserLinkedAccountData_Proto Data;
        }

        private List<LinkedAccount> _linkedAccounts;
        private LinkedAccount _chosenAccount;
        private readonly HashSet<UserIdType> _linkedSocialTypes = new HashSet<UserIdType>();

        private void AnswerOtherUsers(UserMessage_Proto message)
        {
            if (_linkedAccounts == null)
            {
                string path = _server.Settings.DataPath("linked_accounts.json");
                _linkedAccounts = File.Exists(path) ? JsonConvert.DeserializeObject<List<LinkedAccount>>(File.ReadAllText(path)) : new List<LinkedAccount>();
            }

            switch (message.Function)
            {
                case UserFunction.USER_GET_USERS_DATA:
                    message.ListOfFriendableData = _server.OtherPlayers.FindAll(x => message.ListOfFriendableData.Exists(y => SameId(x.Id, y.Id)));
                    break;
                case UserFunction.USER_GET_SPECIAL_USER_ID:
                    foreach (UserSpecialIdData_Proto data in message.SpecialIdData)
                    {
                        FriendableItem_Proto user = _server.OtherPlayers.Find(x => SameId(x.Id, data.InputId));
                        data.OutputIds.RemoveAll(x => user == null || x.Type != user.Id.Type);
                        data.OutputIds.ForEach(x => x.Value = user.Id.Value);
                    }
                    break;
                case UserFunction.USER_AUTORISE_IN_SOCIAL:
                    LinkedAccount linked = message.IsAuthorising ? _linkedAccounts.Find(x => SameId(x.Id, message.UserId)) : null;
                    if (linked != null)
                    {
                        message.Function = UserFunction.USER_GET_LINKED_ACCOUNTS_DATA;
                        message.LinkedAccountData = linked.Data;
                    }
                    else if (message.IsAuthorising && message.UserId != null)
                    {
                        _linkedSocialTypes.Add(message.UserId.Type);
                    }
                    break;
                case UserFunction.USER_SELECT_ONE_OF_LINKED_ACCOUNTS:
                    _chosenAccount = _linkedAccounts.Find(x => SameId(x.Id, message.UserId)) ?? _chosenAccount;
                    if (_chosenAccount != null)
                    {
                        _linkedSocialTypes.Add(_chosenAccount.Id.Type);
                    }
                    _linkedAccounts.RemoveAll(x => SameId(x.Id, message.UserId) || SameId(x.Id, message.IdOfUserToDelete));
                    break;
                case UserFunction.USER_GET_DYNAMIC_DATA:
                case UserFunction.USER_SELECT_MAIN_DYNAMIC_DATA:
                    PlayerDataFlags_Proto flags = message.DynamicData.PlayerDataItem.Flags;
                    flags.FirstTimeAuthorisedInFacebook |= _linkedSocialTypes.Contains(UserIdType.USER_FACEBOOK_ID);
                    flags.FirstTimeAuthorisedInKongregate |= _linkedSocialTypes.Contains(UserIdType.USER_KONGREGATE_ID);
                    break;
            }
        }

        private void ServeChosenAccount(DynamicData_Proto farm)
        {
            if (_chosenAccount == null)
            {
                return;
            }
            farm.PlayerDataItem.Level = _chosenAccount.Data.Level;
            foreach (ResourceItem_Proto resource in farm.ResourceItems)
            {
                ResourceType_Proto type = _server.AdminData.ResourceTypes.Find(x => x.Id == resource.Type);
                switch (type != null ? type.Subtype : 0)
                {
                    case ResourceSubtypes.MONEY_RESOURCE:
                        resource.Count = _chosenAccount.Data.CoinsCount;
                        break;
                    case ResourceSubtypes.CRYSTAL_RESOURCE:
                        resource.Count = _chosenAccount.Data.CrystallsCount;
                        break;
                    case ResourceSubtypes.EXPERIENCE_RESOURCE:
                        resource.Count = _chosenAccount.Data.ExpirienceCount;
                        break;
                }
            }
        }

        private static bool SameId(UserId_Proto first, UserId_Proto second)
        {
            return first != null && second != null && first.Type == second.Type && first.Value == second.Value;
        }
    }
}
