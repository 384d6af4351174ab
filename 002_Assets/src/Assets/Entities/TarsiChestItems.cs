/*
 * Holds the player's chests by id, built from prototypes, and grows them from rewards. Add turns
 * each requirement that names a chest type into Count new chests with both start times at -1 and
 * ids above the current maximum, raising OnChestAdded for each. Destroy stops a chest's timers
 * before removing it. SelectChestsInBurningQueue returns the chests not held in any house slot,
 * lowest id first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop;

namespace Assets.Entities
{
    /// <summary>
    /// Сундуки Тарси игрока: в ячейках домика Тарси и в очереди на сгорание.
    /// </summary>
    public class TarsiChestItems : IItemsCalculate
    {
        public event Action<TarsiChestItem> OnChestAdded;

        public TarsiChestItems(List<TarsiChestItem_Proto> tarsiChestItems)
        {
            Rows = new Dictionary<int, TarsiChestItem>();
            if (tarsiChestItems != null)
            {
                for (int i = 0; i < tarsiChestItems.Count; i++)
                {
                    // A repeated id in the list throws, since Dictionary.Add rejects an existing
                    // key.
                    Rows.Add(tarsiChestItems[i].Id, new TarsiChestItem(tarsiChestItems[i]));
                }
            }
        }

        public Dictionary<int, TarsiChestItem> Rows { get; private set; }

        public TarsiChestItems Clone()
        {
            // Copies through new prototypes carrying id, type id and both start times, so the
            // clone gets its own chest objects.
            List<TarsiChestItem_Proto> rows = new List<TarsiChestItem_Proto>();
            foreach (TarsiChestItem item in Rows.Values)
            {
                rows.Add(new TarsiChestItem_Proto
                {
                    Id = item.Id,
                    Type = item.Type.Id,
                    StartBurnTime = item.StartBurnTime,
                    StartOpeningTime = item.StartOpeningTime
                });
            }
            return new TarsiChestItems(rows);
        }

        public void CalculateItemsData()
        {
            foreach (TarsiChestItem item in Rows.Values)
            {
                item.CalculateData();
            }
        }

        public void Add(List<Requirement> requirements)
        {
            for (int i = 0; i < requirements.Count; i++)
            {
                TarsiChestType chestType = requirements[i].TarsiChestType;
                // Requirements that name no chest type are skipped.
                if (chestType == null)
                {
                    continue;
                }
                for (int j = 0; j < requirements[i].Count; j++)
                {
                    // Each id is computed after the previous chest was added, so ids keep rising:
                    // with chests 2 and 5, a reward of two chests gets 6 and 7.
                    TarsiChestItem chest = new TarsiChestItem(new TarsiChestItem_Proto
                    {
                        Id = FindFirstEmptyId(),
                        Type = chestType.Id,
                        StartBurnTime = -1,
                        StartOpeningTime = -1
                    });
                    Rows.Add(chest.Id, chest);
                    if (OnChestAdded != null)
                    {
                        OnChestAdded(chest);
                    }
                }
            }
        }

        public List<TarsiChestItem> FindAll(TarsiChestType type)
        {
            return Rows.Values.Where(x => x.Type.Equals(type)).ToList();
        }

        public void Destroy(int id)
        {
            TarsiChestItem chest;
            if (Rows.TryGetValue(id, out chest))
            {
                chest.StopBurnTimer();
                chest.StopOpenTimer();
                Rows.Remove(id);
            }
        }

        /// <summary>
        /// Сундуки, не стоящие в ячейках домика Тарси, по порядку поступления.
        /// </summary>
        public List<TarsiChestItem> SelectChestsInBurningQueue()
        {
            TarsiHouseItem tarsiHouse = Toolbox.Instance.DynamicData.TarsiHouseItem;
            // With no house item every chest counts as queued.
            return Rows.Values
                .Where(x => tarsiHouse == null || !tarsiHouse.Slots.ContainsValue(x.Id))
                .OrderBy(x => x.Id)
                .ToList();
        }

        private int FindFirstEmptyId()
        {
            // One more than the largest id, or 1 when empty; ids freed by Destroy below the
            // maximum are not reused.
            int maxId = Rows.Count > 0 ? Rows.Keys.Max() : 0;
            return maxId + 1;
        }
    }
}
