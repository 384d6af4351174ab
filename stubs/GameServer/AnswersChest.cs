// Stand-in for the game server: the CHEST answers. The ask for the daily chests gets a new chest of the
// player's daily chest generator's type, under a fresh id, with the elements of its type's drops as the
// reward, on the first place for chests of an opened zone where nothing stands; while
// GameConstants.DailyChestMaxCount daily chests stand on the field it is refused. The chests handed
// out stand in the farm the session serves; a chest opened goes.
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private List<ChestItem_Proto> _chests;
        private int _dailyChestTime;

        private void AnswerChest(ChestMessage_Proto message, Message_Proto answer)
        {
            DynamicData_Proto farm = ReadPlayerFarm();
            if (message.Function == ChestFunction.CHEST_OPEN)
            {
                _chests.RemoveAll(x => x.Id == message.Id);
                return;
            }
            if (message.Function != ChestFunction.CHEST_GENERATE_DAILY_CHESTS || farm.PlayerDataItem.DailyChestGenerator.Count == 0)
            {
                return;
            }

            ChestType_Proto type = _server.AdminData.ChestTypes.Find(x => x.Id == farm.PlayerDataItem.DailyChestGenerator[0].Chest);
            Vector3_Proto place = FreePlaceForChest(farm);
            int standing = _chests.FindAll(c => _server.AdminData.ChestTypes.Exists(x => x.Id == c.Type && x.Subtype == ChestSubtype.DAILY_CHEST)).Count;
            if (type == null || place == null || standing >= _server.AdminData.GameConstants.DailyChestMaxCount)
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
            _chests.Add(message.Chest);
            _dailyChestTime = Now();
        }

        private Vector3_Proto FreePlaceForChest(DynamicData_Proto farm)
        {
            foreach (ZoneItem_Proto zone in farm.ZoneItems)
            {
                ZoneType_Proto type = _server.AdminData.ZoneTypes.Find(x => x.Id == zone.Type);
                if (zone.Opened && type != null)
                {
                    Vector3_Proto place = type.PositionsForChest.Find(x => IsFreePlace(farm, x));
                    if (place != null)
                    {
                        return place;
                    }
                }
            }
            return null;
        }
    }
}
