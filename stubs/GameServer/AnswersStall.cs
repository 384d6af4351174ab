// Stand-in for the game server: the STALL answers. A restored stall and a fetch get the merchant's
// order (Data/stall_order.json); a merchant sent away brings it back after the stall type's delay;
// a restoring sped up is done now; a summoned merchant arrives now; a stay extended ends the stall
// type's seconds later than the order's.
using System.IO;
using Assets.Entities;
using Message;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerStall(StallMessage_Proto message, Message_Proto answer)
        {
            StallType_Proto type = _server.AdminData.StallType;
            StallOrder_Proto order = JsonConvert.DeserializeObject<StallOrder_Proto>(File.ReadAllText(_server.Settings.DataPath("stall_order.json")));
            switch (message.Function)
            {
                case StallFunction.STALL_ACCELERATE_RESTORE:
                    answer.Time = Now() - type.TimeForRestore;
                    break;
                case StallFunction.STALL_COMPLETE_RESTORE:
                case StallFunction.STALL_FETCH_ORDER:
                    message.Order = order;
                    break;
                case StallFunction.STALL_SEND_MERCHANT:
                    order.OrderArrivalTime = Now() + type.DelayForMerhantToReturn;
                    message.Order = order;
                    break;
                case StallFunction.STALL_SUMMON_MERCHANT_NOW:
                    message.Time = Now();
                    break;
                case StallFunction.STALL_INCREASE_DEPATURE_TIME:
                    message.Time = order.OrderDepartureTime + type.SecondsToDelayMerchantDeparture;
                    break;
            }
        }
    }
}
