/*
 * Registry of the player's craft items, keyed by item id. Find looks up an item by craft type and,
 * when none exists, registers a zero-count one under the lowest free id from FindFirstEmptyId. Add
 * raises counts through Find and fires OnAssembleFirstCraftOfType when a count reaches 1.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class CraftItems
    {
        public Dictionary<int, CraftItem> Rows { get; private set; }

        public event System.Action OnAssembleFirstCraftOfType;

        public CraftItems(List<CraftItem_Proto> craftItems)
        {
            Rows = new Dictionary<int, CraftItem>();

            if (craftItems != null)
            {
                for (int i = 0; i < craftItems.Count; i++)
                {
                    Rows.Add(craftItems[i].Id, new CraftItem(craftItems[i]));
                }
            }
        }

        public CraftItems Clone()
        {
            // Clones by round-tripping through protos, so the copy holds new CraftItem objects
            // with types re-resolved from admin data and no event subscribers.
            List<CraftItem_Proto> rows = new List<CraftItem_Proto>();

            for (int i = 0; i < Rows.Count; i++)
            {
                var item = Rows.ElementAt(i).Value;

                rows.Add(new CraftItem_Proto()
                {
                    Id = item.Id,
                    Type = item.CraftType.Id,
                    Count = item.Count,
                    FirstTimeCreated = item.FirstTimeCreated
                });
            }

            return new CraftItems(rows);
        }

        public CraftItem Find(CraftType type)
        {
            // CraftType.Equals compares ids, so any type instance with the same Id matches; when
            // nothing matches, Find adds a new entry to Rows.
            CraftItem matched = Rows.Where(x => x.Value.CraftType.Equals(type)).DefaultIfEmpty(new KeyValuePair<int, CraftItem>(-1, null)).First().Value;

            if (matched == null)
            {
                matched = new CraftItem(
                    new CraftItem_Proto()
                        {
                            Id = FindFirstEmptyId(),
                            Type = type.Id,
                            Count = 0,
                            FirstTimeCreated = false
                        }
                    );
                Rows.Add(matched.Id, matched);
            }

            return matched;
        }

        /// <summary>
        /// No more needed to add/remove things from dictionary. Use Requirements/RequirementManager for this tasks.
        /// </summary>
        [System.Obsolete("Use RequirementManager.Add() instead of this")]
        public void Add(List<Requirement> requirements)
        {
            // Each requirement adds exactly 1 to its type's count, whatever the requirement's own
            // Count; the event fires for each item that goes from 0 to 1.
            for (int i = 0; i < requirements.Count; i++)
            {
                var craftRequirement = requirements[i];
                var craftItem = Find(craftRequirement.CraftType);
                craftItem.Count++;
                if (craftItem.Count == 1 && OnAssembleFirstCraftOfType != null)
                {
                    OnAssembleFirstCraftOfType();
                }
            }
        }

        public void RemoveCraftElement(int craftItemElementId)
        {
            // Takes an item id, not a type id; unknown ids and zero counts are left unchanged, so
            // a count never drops below 0.
            if (Rows.ContainsKey(craftItemElementId) && Rows[craftItemElementId].Count > 0)
            {
                Rows[craftItemElementId].Count--;
            }
        }

        private int FindFirstEmptyId()
        {
            Dictionary<int, CraftItem>.KeyCollection keys = Rows.Keys;
            // Returns the lowest unused positive id below the maximum key, or max+1 if there is
            // none. Example: keys {1,2,4} give 3; {1,2,3} give 4; no keys give 1.
            int maxId = keys.Count > 0 ? keys.Max() : 0;
            int firstFreeId = maxId + 1;

            var haveEmptySlotInBetween = false;
            for (var i = 1; i < maxId && !haveEmptySlotInBetween; i++)
            {
                if (!keys.Contains(i))
                {
                    firstFreeId = i;
                    haveEmptySlotInBetween = true;
                }
            }

            return firstFreeId;
        }
    }
}
