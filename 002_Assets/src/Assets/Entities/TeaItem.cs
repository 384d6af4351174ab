/*
 * Holds one tea recipe: an id, an opened flag, and a type id resolved to a TeaType through admin
 * data on each read. Its members read the player's chips to decide whether the recipe can be
 * collected and list the recipe's chips through a flag filter. They also find the tea house whose
 * type lists this tea, and pick a location point where a still missing chip can drop.
 */
using System.Collections.Generic;
using System;
using Assets.Arch.Mvc;
using Assets.Arch.Interop;
using UnityEngine;
using System.Linq;

namespace Assets.Entities
{
	public class TeaItem : Item, ICalculate
	{
        private Int32 _type;

        /// <summary>
        /// Bit flags that GetChips combines with AND. All sets no condition, so it keeps every
        /// chip.
        /// </summary>
        public enum ChipSortingType
        {
            All = 0x1,
            Opened = 0x2,
            NotOpened = 0x4,
            InsertedInRecipe = 0x8,
            NotInsertedInRecipe = 0x10
        }

        public TeaItem (TeaItem_Proto teaItem)
		{
            Id = teaItem.Id;
            IsOpened = teaItem.Opened;
            _type = teaItem.Type;
		}

        #region Properties

        public Boolean IsOpened{ get; set; }

        public Int32 Id{ get; set; }

        public TeaType TeaType
        {
            get
            {
                TeaType retVal = null;
                Toolbox.Instance.AdminData.TeaTypes.Rows.TryGetValue(_type, out retVal);
                return retVal; 
            }
        }

        public Boolean IsAlreadyCanBeCollect
        {
            get
            {
                Boolean retVal = true;
                // An opened recipe returns false. Otherwise the result is true only when every
                // chip of its type is owned and sits on the central panel, and a tea with no chips
                // counts as collectable.
                if (IsOpened)
                {
                    return false;
                }
                // The loop stops at the first chip that fails.
                for (Int32 position = 0; position < TeaType.TeaChips.Count && retVal; position++)
                {
                    TeaChipItem src = Toolbox.Instance.PlayerObserverData.TeaChipItems.Find(TeaType.TeaChips[position]);
                    retVal &= src != null && src.OnCentralPanel;
                }
                return retVal;
            }
        }

      #endregion

        public TeaHouseItem FindTeaHouse()
        {
            for (int i = 0; i < Toolbox.Instance.DynamicData.TeaHouseItems.Rows.Count; i++)
            {
                TeaHouseItem item = Toolbox.Instance.DynamicData.TeaHouseItems.Rows.ElementAt(i).Value;
                // Returns the first tea house, in dictionary order, whose type lists this tea's
                // id, or null when none does.
                if (item.TeaHouseType.TeaTypeIds.Contains(TeaType.Id))
				{
					return item;
				}
			} return null;
        }//Ищет чайню, у которой есть тип нашего чая

		public List<KeyValuePair<TeaChipType, TeaChipItem>> GetChips(ChipSortingType filter = ChipSortingType.All)
        {
            List<KeyValuePair<TeaChipType, TeaChipItem>> retVal = new List<KeyValuePair<TeaChipType, TeaChipItem>>();
            for (int i = 0; i < TeaType.TeaChips.Count; i++)
            {
                TeaChipType tmp = TeaType.TeaChips[i];
                TeaChipItem src = Toolbox.Instance.PlayerObserverData.TeaChipItems.Find(tmp);
                Boolean res = true;
                // Each set flag adds its own test: Opened needs an owned chip, NotOpened a missing
                // one, InsertedInRecipe an owned chip on the panel, and NotInsertedInRecipe an
                // owned chip off it. Example: Opened | InsertedInRecipe keeps only owned chips on
                // the panel, while Opened | NotOpened keeps none. Missing chips are returned with
                // a null item.
                res &= ((filter & ChipSortingType.Opened) == ChipSortingType.Opened) ? (src != null) : true;
                res &= ((filter & ChipSortingType.NotOpened) == ChipSortingType.NotOpened) ? (src == null) : true;
                res &= ((filter & ChipSortingType.InsertedInRecipe) == ChipSortingType.InsertedInRecipe) ? (src != null && src.OnCentralPanel) : true;
                res &= ((filter & ChipSortingType.NotInsertedInRecipe) == ChipSortingType.NotInsertedInRecipe) ? (src != null && !src.OnCentralPanel) : true;
                if (res)
                {
                    retVal.Add(new KeyValuePair<TeaChipType, TeaChipItem>(tmp, src));
                }
                
            }
            return retVal;
        }//Возвращает чайные ингридиенты для чая, заданного фильтром

        // Интерфейс ICalculate
        public void CalculateData ()
		{
			
		}

        public LocationPointItem FindLocationPointForTeaChip()
        {
            LocationPointItem locPoint = null;
            for (Int32 currentLocationPointSearch = 0; currentLocationPointSearch < Toolbox.Instance.DynamicData.LocationPointItems.Rows.Count; currentLocationPointSearch++)
            {
                LocationPointItem currentLocationPoint = Toolbox.Instance.DynamicData.LocationPointItems.Rows.ElementAt(currentLocationPointSearch).Value;
                // Points that are not opened are skipped entirely.
                if (currentLocationPoint.LocationPointType.IsOpened())
                {
                    List<KeyValuePair<TeaChipType, TeaChipItem>> chips = GetChips(ChipSortingType.NotOpened);
                    List<LocationPointItem> awaliableDrops = new List<LocationPointItem>();
                    for (Int32 chipSearch = 0; chipSearch < chips.Count; chipSearch++)
                    {
                        KeyValuePair<TeaChipType, TeaChipItem> currentNotOpenedChip = chips[chipSearch];
                        for (Int32 dropCountSearch = 0; dropCountSearch < currentLocationPoint.LocationPointType.AwaliableDrop.Count; dropCountSearch++)
                        {
                            // A point qualifies when any of its drop lists holds a TEA_CHIP
                            // requirement for a chip this tea still lacks. The Id check keeps the
                            // point from being added twice.
                            if (currentLocationPoint.LocationPointType.AwaliableDrop[dropCountSearch].FindElementWithType(new Requirement(RequirementType.TEA_CHIP, currentNotOpenedChip.Key.Id, 0)) != null && awaliableDrops.Find(e => e.Id == currentLocationPoint.Id) == null)
                            {
                                awaliableDrops.Add(currentLocationPoint);
                            }
                        }
                    }//Для каждого неоткрытого ингридиента смотрим, можно ли его добыть в данной точке. Если можно - добавляем точку в список
                    // The drop list is rebuilt for every point, so it holds at most that point,
                    // and a later qualifying point overwrites locPoint. The result is the last
                    // qualifying opened point in dictionary order, or null.
                    if (awaliableDrops.Count > 0)
                    {
                        Int32 size = UnityEngine.Random.Range(0, awaliableDrops.Count);
                        locPoint = awaliableDrops[size];
                    }
                }
            }
            return locPoint;
        }//Находит точку для добычи ингридиентов для недостающих для данного чая ингридиентов
    }
}
