/*
 * Keeps the player's tea chips keyed by chip id, built from a proto list. Clone rebuilds a
 * separate collection through new proto records, and Find looks a chip up by its type. The
 * obsolete Add turns requirements into new chips, raises OnCollectTeaChip, and records in the
 * library data which teas each new chip belongs to. FindFirstEmptyId supplies the ids for those
 * new chips.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class TeaChipItems
    {
        public Dictionary<Int32, TeaChipItem> Rows
        {
            get;
            set;
        }

        /// <summary>
        /// Raised once for each chip that Add creates, right after the chip enters Rows.
        /// </summary>
        public event Action OnCollectTeaChip;


        #region Methods

        public TeaChipItems(List<TeaChipItem_Proto> teaChipItems)
        {
            Rows = new Dictionary<Int32, TeaChipItem>();
            if (teaChipItems != null)
            {
                for (Int32 i = 0; i < teaChipItems.Count; i++)
                {
                    // Dictionary.Add throws on a repeated proto Id, so the input list must have
                    // unique ids.
                    Rows.Add(teaChipItems[i].Id, new TeaChipItem(teaChipItems[i]));
                }
            }
        }//Конструктор

        public TeaChipItems Clone()
        {
            List<TeaChipItem_Proto> rows = new List<TeaChipItem_Proto>();
            for(int i = 0; i < Rows.Count; i++)
            {
                TeaChipItem curTeaChip = Rows.ElementAt(i).Value;
                // Type is read back through the admin lookup, so each chip's type id must still
                // resolve for the copy to be made.
                rows.Add(new TeaChipItem_Proto()
                {
                    Id = curTeaChip.Id,
                    Type = curTeaChip.TeaChipType.Id,
                    OnPanel = curTeaChip.OnCentralPanel
                });
            }
            return new TeaChipItems(rows);
        }//Делат копию класса

        public TeaChipItem Find(TeaChipType type)
        {
            // Matches by type Id only. When no chip matches, DefaultIfEmpty yields a pair with a
            // null value, so the method returns null instead of throwing.
            TeaChipItem retVal = Rows.Where(x => x.Value.TeaChipType.Id == type.Id).DefaultIfEmpty(new KeyValuePair<Int32, TeaChipItem>(-1, null)).First().Value;
            return retVal;
        }//Находит экземпляр чайного ингредиента данного типа

        [Obsolete("Use RequirementManager.Add() instead of this")]
        public void Add(List<Requirement> requirements)
        {
            for (Int32 newChip = 0; newChip < requirements.Count; newChip++)
            {
                Requirement newChipRequirement = requirements[newChip];
                TeaChipItem newTeaChip = Find(newChipRequirement.TeaChipType);
                // A type that is already owned is skipped. A type listed twice in requirements is
                // added only once, because the second pass finds the chip made by the first.
                if (newTeaChip == null)
                {
                    newTeaChip = new TeaChipItem(new TeaChipItem_Proto()
                    {
                        Id = FindFirstEmptyId(),
                        Type = newChipRequirement.TeaChipType.Id,
                        OnPanel = false
                    });
                    Rows.Add(newTeaChip.Id, newTeaChip);
                    if (OnCollectTeaChip != null)
                    {
                        // Subscribers run before NewTeasGotten below is updated.
                        OnCollectTeaChip();
                    }
                    Dictionary<TeaSubtype, List<int>> newTeasGotten = Toolbox.Instance.DynamicData.LibraryItem.NewTeasGotten;
                    for (Int32 type = 0; type < Toolbox.Instance.AdminData.TeaTypes.Rows.Count; type++)
                    {
                        TeaType curType = Toolbox.Instance.AdminData.TeaTypes.Rows.ElementAt(type).Value;
                        // Every tea type whose chip list contains the new chip gets its id
                        // appended under its subtype. The subtype list is created on first use.
                        if (curType.TeaChipsId.Contains(newChipRequirement.TeaChipType.Id))
                        {
                            if (!newTeasGotten.ContainsKey(curType.TeaSubtype))
                            {
                                newTeasGotten.Add(curType.TeaSubtype, new List<Int32>());
                            }
                            newTeasGotten[curType.TeaSubtype].Add(curType.Id);
                        }
                    }
                } //Если такого ингредиента ещё нет - добавляем
            }
        }

        private Int32 FindFirstEmptyId()
        {
            var keys = Rows.Keys;
            // Example: keys 1, 2 and 4 give a max of 4 and a default of 5; the scan over 1 to 3
            // finds 3 missing and returns it. Keys 1 to 3 return 4, and an empty collection
            // returns 1.
            Int32 maxKeysValue = keys.Count > 0 ? keys.Max() : 0;
            Int32 retVal = maxKeysValue + 1;
            Boolean complete = false;
            for (Int32 findFirstEmpty = 1; findFirstEmpty < maxKeysValue && complete != true; findFirstEmpty++)
            {
                if (!keys.Contains(findFirstEmpty))
                {
                    retVal = findFirstEmpty;
                    complete = true;
                }
            }
            return retVal;
        }
        #endregion
    }
}
