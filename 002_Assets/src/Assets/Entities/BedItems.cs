/*
 * Holds all of the player's beds keyed by id and runs operations across them. These include
 * working out state after loading, switching planting and collecting modes on or off, picking a
 * nearby bed for a boost dialog, and the free-planting rule used by BedItem.PlantRecipe. The
 * drag-and-drop buttons call MakePlantingEnded and MakeCollectingEnded when a drag is released,
 * and ClearEvents detaches every handler of those two events.
 */
using System.Collections.Generic;
using Assets.Common;
using System;
using UnityEngine;
using System.Linq;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class BedItems : Assets.Arch.Interop.IItemsCalculate
    {
        public event Action PlantingEnded;
        public event Action CollectingEnded;

        public Dictionary<int, BedItem> Rows { get; private set; }

        public bool BlockPlantingUntilPressedBedUsed { get; set; }

        /// <summary>
        /// Each proto's Id becomes its key; a repeated id throws from Dictionary.Add.
        /// </summary>
        public BedItems(List<BedItem_Proto> growingBedItems)
        {
            Rows = new Dictionary<int, BedItem>();
            if (growingBedItems != null)
                for (int i = 0; i < growingBedItems.Count; i++)
                {
                    Rows.Add(growingBedItems[i].Id, new BedItem(growingBedItems[i]));
                }
        }

        /// <summary>
        /// Each bed's CalculateData creates its planterable and arms its timer; until then beds
        /// report themselves as empty.
        /// </summary>
        public void CalculateItemsData()
        {
            foreach (var item in Rows)
            {
                item.Value.CalculateData();
            }
        }

        /// <summary>
        /// Keyed by the item's temporary id; BedItem.BuyNewItemServerAnswer re-keys it later.
        /// </summary>
        public void AddBoughtInShopItem(BedItem item)
        {
            Rows.Add(item.Id, item);
        }


        #region Planting bed item

        public void PrepareGrowingBedsToPlanting(bool needsToSetTrue = true)
        {
            foreach (var item in Rows)
            {
                item.Value.PrepareForPlanting(needsToSetTrue);
            }
        }

        /// <summary>
        /// Only beds with TimeToFinish exactly 0 are switched.
        /// </summary>
        public void PrepareGrowingBedsToCollect(bool needsToSetTrue = true)
        {
            foreach (var item in Rows)
            {
                if(item.Value.IsReadyForCollecting)
                    item.Value.PrepareToCollecting(needsToSetTrue);
            }
        }

        #endregion

        #region Buy Item money wallet boost

        /// <summary>
        /// Picks the nearest other bed that is not blocked and whose time left exceeds the camera
        /// travel time to it. With searchBedsOfChoosenTypeOnly set, only beds growing an equal
        /// planterable count, and the search falls back to all beds when none is found. The dialog
        /// opens only if the converted distance is within the screen diagonal, for example about
        /// 2203 on a 1920x1080 screen.
        /// </summary>
        public void FindAnotherItemToShowBoostDialog(BedItem item, bool searchBedsOfChoosenTypeOnly = false)
        {
            if(Toolbox.Instance.TutorialManager.IsTutorialStageNow) return;

            // Starts at the largest float so the first candidate always replaces it.
            var minDistance = new Vector3(float.MaxValue, float.MaxValue, 0);
            BedItem bedToShow = null;
            for (int i = 0; i < Rows.Count; i++)
            {
                var currentItem = Rows.ElementAt(i);
                if (!currentItem.Value.IsPlanterableBlocked)
                {
                    if (!searchBedsOfChoosenTypeOnly || (searchBedsOfChoosenTypeOnly && item.CurrentPlanterable.Equals(currentItem.Value.CurrentPlanterable)))
                    {
                        var distance = currentItem.Value.Position - item.Position;
                        var poz = GridUtils.CalculatePosition(currentItem.Value.Position);
                        if (distance < minDistance
                            && currentItem.Value != item
                            && currentItem.Value.TimeToFinish > CameraUtils.TimeForMovingToObject(poz))
                        {
                            minDistance = distance;
                            bedToShow = currentItem.Value;
                        }
                    }
                }
            }

            // The retry passes false, so it recurses at most once.
            if(bedToShow == null && searchBedsOfChoosenTypeOnly)
            {
                FindAnotherItemToShowBoostDialog(item);
            }
            else
            {
                double length = GridUtils.CalculateRealLengthOfVector(minDistance);

                if (length <= Mathf.Sqrt(Mathf.Pow(Screen.width, 2) + Mathf.Pow(Screen.height, 2)))
                {
                    bedToShow.CallBoostDialog();
                }
            }
        }

        /// <summary>
        /// Same filter as FindAnotherItemToShowBoostDialog, without the type restriction, the
        /// tutorial check or the screen-distance check; it only reports whether a candidate exists.
        /// </summary>
        public bool HaveAnotherItemToShowBoostDialog(BedItem item)
        {
            var minDistance = new Vector3(float.MaxValue, float.MaxValue, 0);
            BedItem bedToShow = null;
            for (int i = 0; i < Rows.Count; i++)
            {
                var currentItem = Rows.ElementAt(i);
                var distance = currentItem.Value.Position - item.Position;
                var poz = GridUtils.CalculatePosition(currentItem.Value.Position);
                if (distance < minDistance && !currentItem.Value.IsPlanterableBlocked
                    && currentItem.Value != item
                    && currentItem.Value.TimeToFinish > CameraUtils.TimeForMovingToObject(poz))
                {
                    minDistance = distance;
                    bedToShow = currentItem.Value;
                }
            }
            return bedToShow != null;
        }

        /// <summary>
        /// True only when the bed subtype is neither FLORESCENCE_BED nor FLORA_BED and no bed at
        /// all is growing something whose requirements include the resource.
        /// </summary>
        public bool CanPlantUsingZeroSeedCondition(ResourceItem resourceItemToCheck, BedType bedToCheck)
        {
            var isColonyBee = bedToCheck.Subtype != BedSubtype.FLORESCENCE_BED && bedToCheck.Subtype != BedSubtype.FLORA_BED;

            var isNotPlantedUsingItem = false;
            for (int i = 0; i < Rows.Count; i++)
            {
                var bedsWithSameSubtype = Rows.ElementAt(i).Value;
                isNotPlantedUsingItem |= bedsWithSameSubtype.CurrentPlanterable != null && bedsWithSameSubtype.CurrentPlanterable.PlanterableType.HaveInRequiredResources(resourceItemToCheck);
            }

            return isColonyBee && !isNotPlantedUsingItem;
        }

        /// <summary>
        /// Returns the first empty bed in dictionary order, or null when every bed is occupied.
        /// </summary>
        public BedItem FindFirstEmptyBed()
        {
            for(int i = 0; i < Rows.Count; i++)
            {
                var currentItem = Rows.ElementAt(i).Value;
                if (currentItem.IsEmpty)
                {
                    return currentItem;
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// One more than the largest key, or 1 when there are no beds; keys {3, 7} give 8.
        /// </summary>
        public int MaxId()
        {
            return (Rows.Count != 0) ?  Rows.Keys.Max() + 1 : 1;
        }

        public void MakePlantingEnded()
        {
            if (PlantingEnded != null)
                PlantingEnded();
        }

        public void MakeCollectingEnded()
        {
            if (CollectingEnded != null)
                CollectingEnded();
        }

        public void ClearEvents()
        {
            PlantingEnded = null;
            CollectingEnded = null;
        }


    }
}
