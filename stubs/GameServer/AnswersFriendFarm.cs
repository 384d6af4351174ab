// Stand-in for the game server: a friend's farm (Data/friend_data.json, the farm of every friend
// and bot visited) and the help the player gives there: the friend's stall slot or pavilion table
// slot helped comes back with the player as its helper.
using System.IO;
using Assets.Entities;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private DynamicData_Proto ReadFriendData()
        {
            return JsonConvert.DeserializeObject<DynamicData_Proto>(File.ReadAllText(_server.Settings.DataPath("friend_data.json")), new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        private static bool IsHelpOnFriendFarm(object message)
        {
            StallMessage_Proto stall = message as StallMessage_Proto;
            CeremonyMessage_Proto ceremony = message as CeremonyMessage_Proto;
            return (stall != null && stall.Function == StallFunction.STALL_SEND_HELP)
                || (ceremony != null && ceremony.Function == CeremonyFunction.CEREMONY_PROVIDE_HELP);
        }

        private void AnswerHelpOnFriendFarm(object message)
        {
            PlayerDataItem_Proto player = _server.ReadPlayerData().PlayerDataItem;
            StallMessage_Proto stall = message as StallMessage_Proto;
            if (stall != null)
            {
                StallOrder_Proto order = ReadFriendData().StallItem.Order;
                stall.Slot = order.Line1.Find(x => x.Id == stall.SlotId) ?? order.Line2.Find(x => x.Id == stall.SlotId) ?? order.Line3.Find(x => x.Id == stall.SlotId);
                stall.Slot.Helper = player.Id;
                stall.Slot.IsLoaded = true;
                return;
            }

            CeremonyMessage_Proto ceremony = (CeremonyMessage_Proto)message;
            CeremonyTableItem_Proto table = ReadFriendData().CeremonyItem.Tables.Find(t => t.Toll.Exists(x => x.Id == ceremony.SlotId));
            ceremony.TollSlot = table.Toll.Find(x => x.Id == ceremony.SlotId);
            ceremony.TollSlot.Helper = new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = player.Id }, Name = player.PlayerNickName, Level = player.Level, AvatarSprite = player.AvatarName };
        }
    }
}
