// Stand-in for the game server: the GARBAGE answer to the ask for the garbage generated over time:
// a new garbage of an opened zone's garbage type, on that zone's first place for garbage.
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerGeneratedGarbage(GarbageMessage_Proto message)
        {
            foreach (ZoneItem_Proto zone in _server.ReadPlayerData().ZoneItems)
            {
                ZoneType_Proto type = _server.AdminData.ZoneTypes.Find(x => x.Id == zone.Type);
                if (zone.Opened && type != null && type.Garbadges.Count > 0 && type.PositionsForGarbage.Count > 0)
                {
                    message.Garbage = new GarbageItem_Proto();
                    message.Garbage.Id = _server.NextId();
                    message.Garbage.Type = type.Garbadges[0];
                    message.Garbage.Position = type.PositionsForGarbage[0];
                    return;
                }
            }
        }
    }
}
