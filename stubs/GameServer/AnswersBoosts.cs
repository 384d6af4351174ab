// Stand-in for the game server: the answers to a boost of a whole wait (a manufacture's building, a
// tea house's or the library's restoring, the roadside shop's time between adverts): the wait's new
// start time, moved back by the whole time of the wait of its type, so that the wait is over now.
using System.Collections.Generic;
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        /// <summary>
        /// The types of the manufactures the player bought in this session, by their ids.
        /// </summary>
        private readonly Dictionary<int, int> _boughtManufactureTypes = new Dictionary<int, int>();

        private static bool IsBoostOfWholeWait(object message)
        {
            return (message is ManufactureMessage_Proto && ((ManufactureMessage_Proto)message).Function == ManufactureFunction.MANUFACTURE_ACCELERATE_BUILD)
                || (message is TeaHouseMessage_Proto && ((TeaHouseMessage_Proto)message).Function == TeaHouseFunction.TEA_HOUSE_ACCELERATE_RESTORE)
                || (message is LibraryMessage_Proto && ((LibraryMessage_Proto)message).Function == LibraryFunction.LIBRARY_ACCELERATE_RESTORE)
                || (message is RoadSideShopMessage_Proto && ((RoadSideShopMessage_Proto)message).Function == RoadSideShopFunction.ROADSIDE_SHOP_ADVERTISING_ACCELERATE);
        }

        /// <summary>
        /// Now minus the time of the wait; 0 (the answer stamped now) where the boosted item is
        /// neither in the player's data nor bought in this session.
        /// </summary>
        private int WaitOverStartTime(object message)
        {
            DynamicData_Proto player = _server.ReadPlayerData();
            AdminData_Proto admin = _server.AdminData;
            int time = -1;
            if (message is ManufactureMessage_Proto)
            {
                int id = ((ManufactureMessage_Proto)message).Id;
                ManufactureItem_Proto item = player.ManufactureItems.Find(x => x.Id == id);
                int typeId = item != null ? item.Type : (_boughtManufactureTypes.ContainsKey(id) ? _boughtManufactureTypes[id] : 0);
                ManufactureType_Proto type = admin.ManufactureTypes.Find(x => x.Id == typeId);
                time = type != null ? type.TimeForBuild : -1;
            }
            else if (message is TeaHouseMessage_Proto)
            {
                TeaHouseItem_Proto item = player.TeaHouseItems.Find(x => x.Id == ((TeaHouseMessage_Proto)message).Id);
                TeaHouseType_Proto type = item != null ? admin.TeaHouseTypes.Find(x => x.Id == item.Type) : null;
                time = type != null ? type.TimeForRestore : -1;
            }
            else if (message is LibraryMessage_Proto)
            {
                time = admin.LibraryType.TimeForRestore;
            }
            else
            {
                time = admin.RoadsideShopType.TimeBetweenAds;
            }
            return time >= 0 ? Now() - time : 0;
        }
    }
}
