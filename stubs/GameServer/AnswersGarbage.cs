// Stand-in for the game server: the GARBAGE answers. The ask for the garbage generated over time gets a
// new garbage of an opened zone's garbage type, on the first of that zone's places for garbage where
// nothing stands (refused where there is none), with the reward of the data file's garbage of that
// type. The garbage handed out stands in the farm the session serves; a garbage whose ash is gathered
// goes.
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private List<GarbageItem_Proto> _garbage;
        private int _garbageTime;

        private void AnswerGarbage(GarbageMessage_Proto message, Message_Proto answer)
        {
            DynamicData_Proto farm = ReadPlayerFarm();
            switch (message.Function)
            {
                case GarbageFunction.GARBAGE_GATHER_ASH:
                    _garbage.RemoveAll(x => x.Id == message.Id);
                    return;
                case GarbageFunction.GARBAGE_GENERATE_AFTER_TIME:
                    break;
                default:
                    return;
            }

            foreach (ZoneItem_Proto zone in farm.ZoneItems)
            {
                ZoneType_Proto type = _server.AdminData.ZoneTypes.Find(x => x.Id == zone.Type);
                Vector3_Proto place = zone.Opened && type != null && type.Garbadges.Count > 0 ? type.PositionsForGarbage.Find(x => IsFreePlace(farm, x)) : null;
                if (place != null)
                {
                    message.Garbage = new GarbageItem_Proto();
                    message.Garbage.Id = _server.NextId();
                    message.Garbage.Type = type.Garbadges[0];
                    message.Garbage.Position = place;
                    GarbageItem_Proto ofData = _server.ReadPlayerData().GarbageItems.Find(x => x.Type == message.Garbage.Type);
                    if (ofData != null)
                    {
                        message.Garbage.RewardForDestroy = ofData.RewardForDestroy;
                    }
                    _garbage.Add(message.Garbage);
                    _garbageTime = Now();
                    return;
                }
            }
            answer.Result = MessageResult.ERROR;
            message.Error = GarbageError.GARBAGE_IMPOSSIBLE_REQUIREMENT;
        }
    }
}
