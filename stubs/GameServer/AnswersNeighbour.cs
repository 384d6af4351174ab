// Stand-in for the game server: the neighbour acting on the player's farm. The seconds the settings
// give (NeighbourActsAfterSeconds; 0: never) after the player calls for help on a tree, the neighbour
// restores it (PLANT_HAS_BEEN_RESTORED); after the player puts goods on sale, he buys them
// (ROADSIDE_SHOP_HAS_BEEN_BOUGHT); each is sent to the player as a push, unless the tree was cut or
// the sale cancelled in the meantime.
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private readonly HashSet<string> _neighbourWaits = new HashSet<string>();

        private void LetNeighbourAct(object message)
        {
            PlantMessage_Proto plant = message as PlantMessage_Proto;
            RoadSideShopMessage_Proto shop = message as RoadSideShopMessage_Proto;
            if (plant != null && plant.Function == PlantFunction.PLANT_CALL_HELP)
            {
                NeighbourActs("plant" + plant.Id, MessageModule.PLANT, new PlantMessage_Proto { Function = PlantFunction.PLANT_HAS_BEEN_RESTORED, Id = plant.Id, Friend = NeighbourId });
            }
            else if (shop != null && shop.Function == RoadSideShopFunction.ROADSIDE_SHOP_TO_SELL)
            {
                NeighbourActs("cell" + shop.CellId, MessageModule.ROADSIDE_SHOP, new RoadSideShopMessage_Proto { Function = RoadSideShopFunction.ROADSIDE_SHOP_HAS_BEEN_BOUGHT, CellId = shop.CellId, FriendId = NeighbourId });
            }
            else if (plant != null && plant.Function == PlantFunction.PLANT_CUT)
            {
                lock (_neighbourWaits)
                {
                    _neighbourWaits.Remove("plant" + plant.Id);
                }
            }
            else if (shop != null && shop.Function == RoadSideShopFunction.ROADSIDE_SHOP_CANCEL_SELL)
            {
                lock (_neighbourWaits)
                {
                    _neighbourWaits.Remove("cell" + shop.CellId);
                }
            }
        }

        private void NeighbourActs(string waitsFor, MessageModule module, object push)
        {
            int seconds = _server.Settings.NeighbourActsAfterSeconds;
            if (seconds <= 0)
            {
                return;
            }
            lock (_neighbourWaits)
            {
                _neighbourWaits.Add(waitsFor);
            }
            Task.Delay(seconds * 1000).ContinueWith(t =>
            {
                lock (_neighbourWaits)
                {
                    if (!_neighbourWaits.Remove(waitsFor))
                    {
                        return;
                    }
                }
                Push(module, push);
            });
        }
    }
}
