// Stand-in for the game server: the AIR_TEMPLE community answers. The communities come from
// Data/communities.json and the player's inbox from the player's data (Membership.Messages); a
// community created, joined, left, edited, a member expelled or a message answered changes this
// connection's copy (an applicant accepted joins the player's community as a regular member). The
// FRIEND module's community members are the members of the player's community.
using System.Collections.Generic;
using System.IO;
using Assets.Entities;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private List<CommunityItem_Proto> _communities;
        private List<CommunityMessageItem_Proto> _inbox;

        private void LoadCommunities()
        {
            if (_communities == null)
            {
                _communities = JsonConvert.DeserializeObject<List<CommunityItem_Proto>>(File.ReadAllText(_server.Settings.DataPath("communities.json")));
                PlayerDataItem_Membership_Proto membership = _server.ReadPlayerData().PlayerDataItem.Membership;
                _inbox = membership != null ? membership.Messages : new List<CommunityMessageItem_Proto>();
            }
        }

        /// <summary>
        /// The members of the community that holds the player (none where no community does).
        /// </summary>
        private List<FriendableItem_Proto> MyCommunityMembers()
        {
            LoadCommunities();
            CommunityItem_Proto mine = _communities.Find(x => x.Members.Exists(m => m.Id.Value == _server.ReadPlayerData().PlayerDataItem.Id));
            return mine != null ? mine.Members : new List<FriendableItem_Proto>();
        }

        private void AnswerCommunity(AirTempleMessage_Proto message)
        {
            LoadCommunities();

            CommunityItem_Proto asked = message.CommunityList.Count > 0 ? message.CommunityList[0] : null;
            CommunityMessageItem_Proto inboxMessage = _inbox.Find(x => x.Id == message.MessageId);
            _inbox.Remove(inboxMessage);
            switch (message.Function)
            {
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_SEARCH:
                    message.CommunityList = _communities.FindAll(x => x.Title.IndexOf(asked.Title, System.StringComparison.OrdinalIgnoreCase) >= 0);
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_LIST:
                    message.CommunityList = _communities.FindAll(x => x.Language == asked.Language);
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_INFO:
                    message.CommunityList = _communities.FindAll(x => x.Id == asked.Id);
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_CREATE:
                    asked.Id = _server.NextId();
                    asked.Members.Add(Player(CommunityRole.HEADMASTER));
                    _communities.Add(asked);
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_EDIT:
                    int mine = _communities.FindIndex(x => x.Members.Exists(m => m.Id.Value == _server.ReadPlayerData().PlayerDataItem.Id));
                    asked.Id = _communities[mine].Id;
                    asked.Members = _communities[mine].Members;
                    _communities[mine] = asked;
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_JOIN:
                    message.CommunityList = new List<CommunityItem_Proto> { Join(asked.Id) };
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_ACCEPT_INVITE:
                    message.CommunityList = new List<CommunityItem_Proto> { Join(inboxMessage.Community.Id) };
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_REQUEST_JOIN_CLOSE_COMMUNITY:
                    message.CommunityList = _communities.FindAll(x => x.Id == message.CommunityId);
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_LEAVE:
                    _communities.ForEach(x => x.Members.RemoveAll(m => m.Id.Value == _server.ReadPlayerData().PlayerDataItem.Id));
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_EXPEL_MEMBER:
                    _communities.ForEach(x => x.Members.RemoveAll(m => m.Id.Value == asked.Members[0].Id.Value));
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_LIST_MESSAGES:
                    message.CommunityMessages = _inbox;
                    break;
                case AirTempleFunction.AIR_TEMPLE_COMMUNITY_ACCEPT_JOIN_CLOSE_COMMUNITY:
                    message.CommunityMessages = new List<CommunityMessageItem_Proto> { inboxMessage };
                    inboxMessage.Player.CommunityRole = CommunityRole.REGULAR;
                    _communities.Find(x => x.Members.Exists(m => m.Id.Value == _server.ReadPlayerData().PlayerDataItem.Id)).Members.Add(inboxMessage.Player);
                    break;
            }
        }

        private CommunityItem_Proto Join(long communityId)
        {
            CommunityItem_Proto community = _communities.Find(x => x.Id == communityId);
            community.Members.Add(Player(CommunityRole.REGULAR));
            return community;
        }

        private FriendableItem_Proto Player(CommunityRole role)
        {
            PlayerDataItem_Proto player = _server.ReadPlayerData().PlayerDataItem;
            FriendableItem_Proto member = new FriendableItem_Proto();
            member.Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = player.Id };
            member.Name = player.PlayerNickName;
            member.Level = player.Level;
            member.CommunityRole = role;
            return member;
        }
    }
}
