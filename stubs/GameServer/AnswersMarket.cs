// Stand-in for the game server: the MARKET answers. The world market's list holds the other
// players' offers (Data/market_offers.json), each with its seller as the other players list shows him.
using System.Collections.Generic;
using System.IO;
using Assets.Entities;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerMarket(MarketMessage_Proto message)
        {
            if (message.Function != MarketFunction.MARKET_LIST)
            {
                return;
            }

            List<MarketCell_Proto> offers = JsonConvert.DeserializeObject<List<MarketCell_Proto>>(File.ReadAllText(_server.Settings.DataPath("market_offers.json")));
            foreach (MarketCell_Proto offer in offers)
            {
                offer.Seller = _server.OtherPlayers.Find(x => x.Id.Value == offer.Seller.Id.Value) ?? offer.Seller;
            }
            message.MarketCellItems = offers;
        }
    }
}
