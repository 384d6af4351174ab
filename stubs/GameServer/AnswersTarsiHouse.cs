// Stand-in for the game server (a host these machines lack): the Tarsi house's answers. A chest's
// opening sped up is open now (its start time moves back by its type's time to open); a chest
// opened hands the elements of its type's drops as the reward.
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerTarsiHouse(TarsiHouseMessage_Proto message, Message_Proto answer)
        {
            TarsiChestItem_Proto chest = _server.ReadPlayerData().TarsiChestItems.Find(x => x.Id == message.ChestId);
            TarsiChestType_Proto type = chest != null ? _server.AdminData.TarsiChestTypes.Find(x => x.Id == chest.Type) : null;
            if (type == null)
            {
                return;
            }

            if (message.Function == TarsiHouseFunction.TARSI_HOUSE_BOOST_OPEN_CHEST)
            {
                answer.Time = Now() - type.TimeToOpen;
            }
            else if (message.Function == TarsiHouseFunction.TARSI_HOUSE_FINISH_OPEN_CHEST)
            {
                for (int i = 0; i < type.Drop.Count; i++)
                {
                    for (int j = 0; j < type.Drop[i].Elements.Count; j++)
                    {
                        message.Reward.Add(type.Drop[i].Elements[j].Element);
                    }
                }
            }
        }
    }
}
