// Stand-in for the game server (a host these machines lack): the altar's answers. A gift answers
// the altar's new energy (the player's stored energy and the gifts of this session, each resource
// at its worth to the altar's capacity at the player's level); a minigame's data is the field the
// player's data holds, with the cell the player stands on.
using System.Collections.Generic;
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private double _altarProgress = -1;

        private void AnswerAltar(AltarMessage_Proto message)
        {
            DynamicData_Proto player = _server.ReadPlayerData();
            switch (message.Function)
            {
                case AltarFunction.ALTAR_OWNER_MAKE_GIFT:
                    {
                        if (_altarProgress < 0)
                        {
                            _altarProgress = player.AltarItem.OwnProgressCapacityPercents;
                        }
                        AltarCapacityAtLevel_Proto capacity = _server.AdminData.AltarType.CapacitiesAtLevels.FindLast(x => x.Level <= player.PlayerDataItem.Level);
                        for (int i = 0; capacity != null && i < message.Requirements.Count; i++)
                        {
                            ResourceType_Proto resource = _server.AdminData.ResourceTypes.Find(x => x.Id == message.Requirements[i].Element);
                            _altarProgress += resource.BasicWorth * message.Requirements[i].Count / capacity.Capacity;
                        }
                        message.ProgressPercents = _altarProgress;
                        break;
                    }
                case AltarFunction.ALTAR_MINIGAME_GET_DATA:
                    {
                        message.MinigameData = player.AltarItem.MinigameCells;
                        message.MinigameCellId = player.AltarItem.MinigameCurrentCell;
                        break;
                    }
            }
        }
    }
}
