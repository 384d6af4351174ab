// Stand-in for the game server: the LOCATION answers. A point's restore or research sped up ends now
// (the answer's time moves back by the point type's time); a research started gets its rewards, the
// first element of each of the point type's drops.
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerLocation(LocationMessage_Proto message, Message_Proto answer)
        {
            LocationPointItem_Proto point = _server.ReadPlayerData().LocationPointItems.Find(x => x.Id == message.PointId);
            LocationPointType_Proto type = point != null ? _server.AdminData.LocationPointTypes.Find(x => x.Id == point.Type) : null;
            if (type == null)
            {
                return;
            }
            switch (message.Function)
            {
                case LocationFunction.LOCATION_BOOST_RESTORE:
                    answer.Time = Now() - type.TimeForRestore;
                    break;
                case LocationFunction.LOCATION_ACCELERATE_RESEARCH:
                    answer.Time = Now() - type.TimeForResearch;
                    break;
                case LocationFunction.LOCATION_START_RESEARCH:
                    foreach (Drop_Proto drop in type.Drop)
                    {
                        if (drop.Elements.Count > 0)
                        {
                            message.RewardForResearch.Add(drop.Elements[0].Element);
                        }
                    }
                    break;
            }
        }
    }
}
