/*
 * Table of chest items keyed by Id, loaded from server protos and grown by server answers and zone
 * openings. Adding through the server answer or a zone opening also instantiates the chest's
 * controller, while AddChest only registers the model. GetDailyChestsServerQuery asks the server
 * to generate daily chests.
 */
using Assets.Arch.Interop;
using Message;
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using Assets.Entities;

namespace Assets.Entities
{
    public class ChestItems : IItemsCalculate
    {
        public Dictionary<int, ChestItem> Rows { get; private set; }


        public ChestItems(List<ChestItem_Proto> chestItems)
        {
            Rows = new Dictionary<int, ChestItem>();
            if (chestItems != null)
            {
                for (int i = 0; i < chestItems.Count; i++)
                {
                    // A duplicate Id in the list throws from Dictionary.Add.
                    Rows.Add(chestItems[i].Id, new ChestItem(chestItems[i]));
                }
            }
        }

        public void CalculateItemsData()
        {
            foreach (var item in Rows)
            {
                item.Value.CalculateDynamicData();
            }
        }

        /// <summary>
        /// Returns the smallest positive Id not in use by scanning up from 1: with Ids 1, 2 and 4
        /// taken it returns 3, and with an empty table it returns 1.
        /// </summary>
        public int GetNextId()
        {
            int nextId = -1;
            int i = 1;
            while (nextId == -1)
            {
                if (!Rows.ContainsKey(i))
                    nextId = i;
                i++;
            }
            return nextId;
        }

        public void AddChestToOpenZone(int zoneId, List<ChestItem> chests)
        {
            // Ignored in friend mode; each chest needs an Id not yet in the table, or Add throws.
            if (!Toolbox.Instance.isFriendModeActive && chests != null)
            {
                for (int i = 0; i < chests.Count; i++)
                {
                    ChestItem cit = chests[i];
                    Rows.Add(cit.Id, cit);
                    cit.GetController().Instantiate();
                }
            }
        }

        ChestItem FindByZoneId(int zoneId)
        {
            // Scans in dictionary enumeration order and returns the first zone chest in the given
            // zone, or null if none matches.
            for (int i = 0; i < Rows.Count; i++)
            {
                var item = Rows.ElementAt(i).Value;
                if (zoneId == item.ZoneAvaliable && item.Type.Subtype == ChestSubtype.ZONE_CHEST)
                {
                    return item;
                }
            }
            return null;
        }

        public ChestItem AddChest(ChestType type, Vector3 position, List<Requirement> reward, int id = -1)
        {
            // Only a positive id is used as given; zero or the default -1 takes the next free Id.
            int chestId = id > 0 ? id : GetNextId();
            var chest = new ChestItem(reward, position, type.Subtype);
            chest.Id = chestId;
            Rows.Add(chest.Id, chest);
            return Rows[chest.Id];
        }

        public void Remove(ChestItem item)
        {
            Rows.Remove(item.Id);
        }
        #region ServerAnswers

        public void AnswerFromServerAddChest(ChestItem chest)
        {
            Rows.Add(chest.Id, chest);
            chest.GetController().Instantiate();
            // The daily chest timer is recalculated once the new chest is placed.
            Toolbox.Instance.PlayerObserverData.PlayerData.CalculateDailyChestGenerationTimer(true);
        }
        #endregion

        #region ServerQueries

        public void GetDailyChestsServerQuery()
        {
            var dataMessage = new ChestMessage_Proto();
            dataMessage.Function = ChestFunction.CHEST_GENERATE_DAILY_CHESTS;

            UnityEngine.Debug.Log("Start send message ASK FOR DAILY CHESTS");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CHEST, dataMessage);
        }

        #endregion
    }
}
