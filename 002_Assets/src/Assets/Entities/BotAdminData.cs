/*
 * Copies two timing values from a BotAdminData_Proto into public fields; a null proto throws a
 * NullReferenceException.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class BotAdminData
    {
        public int BuysUsersRoadsideshopItemTime;
        public int RestoresUsersPlantTime;

        public BotAdminData(BotAdminData_Proto proto)
        {
            BuysUsersRoadsideshopItemTime = proto.BuysUsersRoadsideshopItemTime;
            RestoresUsersPlantTime = proto.RestoresUsersPlantTime;
        }
    }
}
