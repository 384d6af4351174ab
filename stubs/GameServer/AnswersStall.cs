// Stand-in for the game server: the STALL answers. A restored stall and a fetch get the merchant's
// order (Data/stall_order.json, its departure the seconds the merchant stays from his arrival, or from
// now); a merchant sent away brings it back after the stall type's delay; a restoring sped up is done
// now; a summoned merchant arrives now; a stay extended ends the stall type's seconds later than the
// order handed last.
using System;
using System.IO;
using Assets.Entities;
using Message;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private int _stallDepartureTime;

        private StallOrder_Proto ReadStallOrder(int arrivalTime)
        {
            StallOrder_Proto order = JsonConvert.DeserializeObject<StallOrder_Proto>(File.ReadAllText(_server.Settings.DataPath("stall_order.json")));
            order.OrderArrivalTime = arrivalTime;
            order.OrderDepartureTime += Math.Max(arrivalTime, Now());
            return order;
        }

        private void AnswerStall(StallMessage_Proto message, Message_Proto answer)
        {
            StallType_Proto type = _server.AdminData.StallType;
            switch (message.Function)
            {
                case StallFunction.STALL_ACCELERATE_RESTORE:
                    answer.Time = Now() - type.TimeForRestore;
                    break;
                case StallFunction.STALL_COMPLETE_RESTORE:
                case StallFunction.STALL_FETCH_ORDER:
                    message.Order = ReadStallOrder(0);
                    _stallDepartureTime = message.Order.OrderDepartureTime;
                    break;
                case StallFunction.STALL_SEND_MERCHANT:
                    message.Order = ReadStallOrder(Now() + type.DelayForMerhantToReturn);
                    _stallDepartureTime = message.Order.OrderDepartureTime;
                    break;
                case StallFunction.STALL_SUMMON_MERCHANT_NOW:
                    message.Time = Now();
                    break;
                case StallFunction.STALL_INCREASE_DEPATURE_TIME:
                    _stallDepartureTime += type.SecondsToDelayMerchantDeparture;
                    message.Time = _stallDepartureTime;
                    break;
            }
        }
    }
}
