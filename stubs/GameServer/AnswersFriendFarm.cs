// Stand-in for the game server: a friend's farm (the farm of every friend and bot visited: the
// player's farm under the neighbour's id and name, its stall restored with the merchant's order and
// help called on a slot, its tea pavilion restored with its first table and help asked on a slot, its
// kitchen with help called on a card's cell) and
// the help the player gives there: the friend's stall slot or pavilion table slot helped comes back
// with the player as its helper.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Common;
using Assets.Entities;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        /// <summary>
        /// The neighbour's inner id (Data/other_players.json).
        /// </summary>
        private const string NeighbourId = "2";

        private DynamicData_Proto ReadFriendData()
        {
            DynamicData_Proto farm = _server.ReadPlayerData();
            farm.PlayerDataItem.Id = NeighbourId;
            farm.PlayerDataItem.PublicId = NeighbourId;
            farm.PlayerDataItem.PlayerNickName = "Neighbour";
            StallOrder_Proto order = ReadStallOrder(0);
            foreach (StallSlot_Proto slot in order.Line1.Concat(order.Line2).Concat(order.Line3))
            {
                slot.Helper = "";
                slot.IsLoaded = false;
            }
            order.Line3[0].HelpRequested = true;
            farm.StallItem.State = StructureState.COMPLETE;
            farm.StallItem.Order = order;
            CeremonyTableItem_Proto table = JsonConvert.DeserializeObject<CeremonyTableItem_Proto>(File.ReadAllText(_server.Settings.DataPath("ceremony_table.json")));
            table.Toll.ForEach(x => x.Helper = null);
            table.Toll[0].HelpRequested = true;
            farm.CeremonyItem.State = StructureState.COMPLETE;
            farm.CeremonyItem.Tables = new List<CeremonyTableItem_Proto> { table };
            farm.CeremonyItem.LastTimeHelpWasAsked = 1700000000;
            CallHelpInFriendsKitchen(farm.KitchenItem);
            return farm;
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
