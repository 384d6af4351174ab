/*
 * Keeps one player's decorations in a dictionary keyed by item id and answers lookups by type,
 * storage state and grid cell. Searches by storage or position also include the item currently
 * being bought, which is not yet in Rows. UpdateAllControllers redraws neighbouring fence
 * controllers after one changes, and Update forwards an update to every item. New items come from
 * shop purchases or requirement lists, the latter getting the lowest free id, and both raise
 * OnNewItemAdded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop;
using Assets.Common;

namespace Assets.Entities
{

    /// <summary>
    /// хранит все объекты на карте для конкретного игрока
    /// </summary>
    public class DecorationItems
    {
        public Dictionary<int, DecorationItem> Rows { get; private set; }
        /// <summary>
        /// Filter for UpdateAllControllers: an optional behaviour type restriction, a per-axis
        /// radius and the centre cell.
        /// </summary>
        public class UpdateStageSceneriesParameters
        {
            public bool isUpdatetingOnlySpecialType;
            public DecorationBehaviourType SpecialTypeToUpdate;
            public UnityEngine.Vector2 RadiousToUpdate;
            public Vector3 CurrentPosition;
		}

		public event System.Action<DecorationItem> OnNewItemAdded;

		/// <summary>
		/// Добавляет новый конкретный товар в словарь магазина, куда предпочитается добавлять
		/// </summary>
		public void AddBoughtInShopItem(DecorationItem item)
		{
			// Dictionary.Add throws ArgumentException if an item with the same id is already
			// stored.
			this.Rows.Add(item.Id, item);
			if (MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ShopPanel != null)
			{
				MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ShopPanel.ShopStructureScrollData.RefillWidgets();
			}
			
			if (this.OnNewItemAdded != null) this.OnNewItemAdded(item);
		}

		public DecorationItems(List<DecorationItem_Proto> StageSceneryItems)
		{
			this.Rows = new Dictionary<int, DecorationItem>();
			if (StageSceneryItems != null)
			{
				for (int index = 0; index < StageSceneryItems.Count; index++)
				{
					DecorationItem_Proto proto = StageSceneryItems[index];
					// Duplicate ids in the input list make Add throw.
					this.Rows.Add(proto.Id, new DecorationItem(proto));
				}
			}
		}

		public DecorationItems Clone()
		{
			// Copies go through records, so the clone holds new DecorationItem objects whose types
			// are looked up again in admin data.
			List<DecorationItem_Proto> copy = new List<DecorationItem_Proto>();
			for (int i = 0; i < this.Rows.Count; i++)
			{
				DecorationItem current = this.Rows.ElementAt(i).Value;
				copy.Add(new DecorationItem_Proto
				{
					Id = current.Id,
					Type = current.DecorationType.Id,
					Position = current.Position.ToProto(),
					Rotated = current.Rotated,
					Hidden = current.IsHidedInStorage
				});
			}

			return new DecorationItems(copy);
		}

		public DecorationItem Find(DecorationType type)
		{
			// Returns the first match in dictionary order, or null through the placeholder pair
			// when no item has the type; type equality is by id.
			return this.Rows.Where(x => x.Value.DecorationType.Equals(type)).DefaultIfEmpty(new KeyValuePair<int, DecorationItem>(-1, null)).First().Value; 
		}
		
		public List<DecorationItem> FindAll(DecorationType type)
		{
		    return this.Rows.Values.Where(di => di.DecorationType.Equals(type)).ToList();
	    }
        
        [Obsolete("Use RequirementManager.Add() instead of this")]
		public void Add(List<Requirement> requirements)
		{
			for (int i = 0; i < requirements.Count; i++)
			{
				Requirement requirement = requirements[i];
                if (requirement.Type == RequirementType.DECORATION)
                {
                    if (requirement.Count > 0)
                    {  
                       
                        // Each requirement unit becomes a hidden stored item at the origin with
                        // the requirement's element as type id; Count 3 adds three items with
                        // three fresh ids.
                        for (int j = 0; j < requirement.Count; j++)
                        {
                            DecorationItem item = new DecorationItem(new DecorationItem_Proto
                            {
                                Position = new Vector3_Proto { X = 0, Y = 0, Z = 0 },
                                Hidden = true,
                                Type = requirement.Element,
                                Rotated = false
                            });

                            var lId = this.FindFirstEmptyId();
                            item.Id = lId;
                            this.Rows.Add(lId, item);
						    if (this.OnNewItemAdded != null) this.OnNewItemAdded(item);
                        }
                        
                    }
                }
			}

			// Shop widgets are refilled once after all items are added, and only when the panel
			// exists.
			if (MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ShopPanel != null)
			{
				MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ShopPanel.ShopStructureScrollData.RefillWidgets();
			}
		}

		public Arch.Mvc.Item GetItemHoldedInStorage(DecorationType stageSceneryType)
		{
		    List<DecorationItem> allDecorationItems = this.Rows.Values.ToList();
		    Arch.Mvc.Item buying = MonoSingleton<Toolbox>.Instance.DynamicData.BuyingItem;
		    if ((buying != null) && (buying is DecorationItem))
		    {
		        allDecorationItems.Add(buying as DecorationItem);
		    }

            for (int i = 0; i < allDecorationItems.Count; i++)
            {
                DecorationItem item = allDecorationItems.ElementAt(i);
                // Returns the first hidden item of the type, stored items before the one being
                // bought; null when none matches.
                if (item.DecorationType == stageSceneryType && item.IsHidedInStorage)
                {
                    return item;
                }
            }

            return null;
        }

        // Параметр thisItem нужен, чтобы узнать проверяемый объект.
        // Мы должны исключить проверку совпадения айтема с самим собой
        public DecorationItem FindAtPosition(Vector3 positionToSearch, DecorationItem thisItem = null)
        {
            // Returns the first visible item other than thisItem whose occupied cells include the
            // searched cell, or null.
            List<DecorationItem> allDecorationItems = this.Rows.Values.ToList();
		    Arch.Mvc.Item buying = MonoSingleton<Toolbox>.Instance.DynamicData.BuyingItem;
		    if ((buying != null) && (buying is DecorationItem))
		    {
		        allDecorationItems.Add(buying as DecorationItem);
		    }

            for (int index = 0; index < allDecorationItems.Count; index++)
            {
                DecorationItem item = allDecorationItems.ElementAt(index);

                if (thisItem != null)
                {
                    if (thisItem == item) continue;
                }

                if (item.IsHidedInStorage) continue;

                // Expands the item's shape around its position into occupied cells, so a
                // multi-cell decoration is found from any of its cells.
                var places = GridUtils.CalculatePositionWithShape(item.DecorationType.Shape, item.Position);
                for (int places_index = 0; places_index < places.Count; places_index++)
                {
                    if (places[places_index] == positionToSearch)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        public void UpdateAllControllers(DecorationItem thisItem, UpdateStageSceneriesParameters parameters)
        {
            // Redraws other visible fences near the given item with updateOthers false, so no
            // further cascade happens. Items without a controller, hidden items, the item itself
            // and, with the restriction on, items of another behaviour or type are skipped; a null
            // thisItem skips all.
            for (int index = 0; index < this.Rows.Count; index++)
            {
                DecorationItem item = this.Rows.ElementAt(index).Value;
                DecorationController controllerInstance = Assets.Arch.Mvc.Item.FindExistingController(item) as DecorationController;

                if (controllerInstance == null) continue;
                if (item.IsHidedInStorage) continue; 

                if (thisItem != null)
                {
                    if (thisItem == item) continue;
                }
                else
                {
                    continue;
                }

                if (parameters.isUpdatetingOnlySpecialType)
                {
                    if (!(item.DecorationType.BehaviourType == parameters.SpecialTypeToUpdate && thisItem.DecorationType == item.DecorationType)) continue;
                }

                // Per-axis distance test: with centre (5,5) and radius (2,2), an item at (6,7) has
                // distance (1,2) and is redrawn; one at (8,5) has X 3 and is skipped.
                Vector3 distance = (parameters.CurrentPosition - item.Position).Abs();
                if (!((distance.X <= parameters.RadiousToUpdate.x || distance.X == 0) && (distance.Y <= parameters.RadiousToUpdate.y || distance.Y == 0))) continue;



                controllerInstance.ChangeFenceViewState(false, false);
            }
        }

		public void Update()
		{
			for (int index = 0; index < this.Rows.Count; index++)
			{
				DecorationItem item = this.Rows.ElementAt(index).Value;

				item.UpdateController();
			}
		}


		// ищешь от минимального. Если между ними есть дырка, то возвращаешь
		// ищем лишь до максимального. Если нету, то возвращаешь на 1 больше макса
		private int FindFirstEmptyId()
		{
		    // Returns the smallest positive id below the current maximum that is unused, otherwise
		    // max+1. For ids {1,2,4} max is 4 and 3 is returned; for {1,2,3} it is 4; with no ids
		    // it is 1. Id 0 is never returned.
		    Dictionary<int, DecorationItem>.KeyCollection ids = this.Rows.Keys;

		    int max = ids.Count > 0 ? ids.Max() : 0; // Проверяем на случай, если ids будет пуст
            int idToReturn = max + 1;
		    bool break_check_1 = false;
		    for (int i = 1; i < max && !break_check_1; i++)
		    {
		        if (!ids.Contains(i))
		        {
		            idToReturn = i;
		            break_check_1 = true;
		        }
		    }

		    return idToReturn;
		}
	}
}
