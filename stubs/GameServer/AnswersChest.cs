// Stand-in for the game server: the CHEST answers. The ask for the daily chests gets a new chest of the
// player's daily chest generator's type, under a fresh id, with the elements of its type's drops as the
// reward, on the first place for chests of an opened zone where no daily chest stands; while
// GameConstants.DailyChestMaxCount daily chests stand on the field it is refused. A chest opened goes.
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private Dictionary<int, Vector3_Proto> _dailyChests;

        private void AnswerChest(ChestMessage_Proto message, Message_Proto answer)
        {
            DynamicData_Proto player = _server.ReadPlayerData();
            if (_dailyChests == null)
            {
                _dailyChests = new Dictionary<int, Vector3_Proto>();
                foreach (ChestItem_Proto chest in player.ChestItems)
                {
                    ChestType_Proto chestType = _server.AdminData.ChestTypes.Find(x => x.Id == chest.Type);
                    if (chestType != null && chestType.Subtype == ChestSubtype.DAILY_CHEST)
                    {
                        _dailyChests[chest.Id] = chest.Position;
                    }
                }
            }

            if (message.Function == ChestFunction.CHEST_OPEN)
            {
                _dailyChests.Remove(message.Id);
                return;
            }
            if (message.Function != ChestFunction.CHEST_GENERATE_DAILY_CHESTS || player.PlayerDataItem.DailyChestGenerator.Count == 0)
            {
                return;
            }

            ChestType_Proto type = _server.AdminData.ChestTypes.Find(x => x.Id == player.PlayerDataItem.DailyChestGenerator[0].Chest);
            Vector3_Proto place = FreePlaceForChest(player);
            if (type == null || place == null || _dailyChests.Count >= _server.AdminData.GameConstants.DailyChestMaxCount)
            {
                answer.Result = MessageResult.ERROR;
                message.Error = ChestError.CHEST_IMPOSSIBLE_REQUIREMENT;
                return;
            }

            message.Chest = new ChestItem_Proto();
            message.Chest.Id = _server.NextId();
            message.Chest.Type = type.Id;
            message.Chest.Position = place;
            foreach (Drop_Proto drop in type.Drop)
            {
                foreach (DropElement_Proto element in drop.Elements)
                {
                    message.Chest.RewardForOpen.Add(element.Element);
                }
            }
            _dailyChests[message.Chest.Id] = place;
        }

        private Vector3_Proto FreePlaceForChest(DynamicData_Proto player)
        {
            foreach (ZoneItem_Proto zone in player.ZoneItems)
            {
                ZoneType_Proto type = _server.AdminData.ZoneTypes.Find(x => x.Id == zone.Type);
                if (zone.Opened && type != null)
                {
                    foreach (Vector3_Proto place in type.PositionsForChest)
                    {
                        if (!new List<Vector3_Proto>(_dailyChests.Values).Exists(x => x.X == place.X && x.Y == place.Y))
                        {
                            return place;
                        }
                    }
                }
            }
            return null;
        }
    }
}
