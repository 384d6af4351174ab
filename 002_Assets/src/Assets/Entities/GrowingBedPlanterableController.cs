/*
 * Builds the toolbar used to choose what to plant in a bed. CreateToolbar reuses an already open
 * instance, pointing it at the new item and parent, or makes a new one; the caller then calls
 * Instantiate. Instantiate fills a UIGrid with one cell per offered planterable: every unlocked
 * type, plus the locked types with the lowest unlock level. Each cell shows its icon, the owned
 * seed or fuel count, its lock state and a tooltip. In the tutorial only the first counted cell
 * stays draggable, and a hand handle points the way. PrepareDraggableItemsToDrag and ClearToolbar
 * handle the drag start and the teardown.
 */
using System.Linq;
using Assets.Entities;
using Assets.NGUIUtils;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
public class GrowingBedPlanterableController : Assets.Arch.Mvc.ToolbarController
{
	private UIGrid _plantingGrid = null;
	private GrowingBedPlantingDialogStorage _plantingScript = null;

	private MovingHandleDynamic _movingHandle = null;

	/// <summary>
	/// The constructor is private, so instances come only through CreateToolbar. The prefab is
	/// loaded from Resources, and the open sound name is left empty.
	/// </summary>
	private GrowingBedPlanterableController(BedItem item, Assets.Arch.Mvc.Controller parent)
		: base(item, parent, false)
	{
		Prefab = Resources.Load<GameObject>("GrowingBed_PlantingToolbar");

		_openInterfaceSoundName = string.Empty;
	}

	public static GrowingBedPlanterableController CreateToolbar(BedItem item, Assets.Arch.Mvc.Controller parent)
	{
		GrowingBedPlanterableController newController = null;
		if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(GrowingBedPlanterableController)))
		{
			newController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(GrowingBedPlanterableController)) as GrowingBedPlanterableController;
			newController.Item = item;
			newController.Parent = parent;
		}
		else
		{
			newController = new GrowingBedPlanterableController(item, parent);
		}

		return newController;
	}

	public override bool Instantiate()
	{
		bool isNewObjectCreated = base.Instantiate();
		if (isNewObjectCreated)
		{
			//Find and set all graphics components
			_plantingScript = GameObject.GetComponent<GrowingBedPlantingDialogStorage>();
			if (_plantingScript != null)
			{
				_plantingGrid = _plantingScript.PlantingGrid;
			}
			else
			{
				SystemInformationController.Debug("GrowingBedPlantingPrefabScript script not found on planting dialog prefab!");
			}

			BedItem bedController = Parent.Item as BedItem;

			GameObject cellPrefab = Resources.Load<GameObject>("GrowingBed_PlantingItem");

			List<PlanterableType> sortedPlanterables = new List<PlanterableType>();
			var unlockedPlanterables = bedController.BedType.PlanterableTypes.Where(pt => pt.IsOpened);
			var lockedPlanterables = bedController.BedType.PlanterableTypes.Where(pt => !pt.IsOpened);
			// -100 means there are no locked types. Otherwise this holds the lowest unlock level
			// among them. For example, locked levels 7, 5 and 5 give 5, so both level-5 types
			// follow the unlocked ones and the level-7 type is not shown.
			int minLevelAvaliable = -100;
			if (lockedPlanterables != null && lockedPlanterables.Count() > 0)
			{
				minLevelAvaliable = lockedPlanterables.ElementAt(0).MainResourceLevelAvaliable;
				for(int i=1; i< lockedPlanterables.Count();++i)
				{
					var pl = lockedPlanterables.ElementAt(i);
					if(pl.MainResourceLevelAvaliable<minLevelAvaliable)
					{
						minLevelAvaliable = pl.MainResourceLevelAvaliable;
					}
				}
			}

			sortedPlanterables.AddRange(unlockedPlanterables);
			if(minLevelAvaliable != -100)
			{
				sortedPlanterables.AddRange(lockedPlanterables.Where(pt => pt.MainResourceLevelAvaliable == minLevelAvaliable));
			}
			// Counts the cells that have a main requirement and an owned resource item. The first
			// of these is the cell the tutorial leaves usable.
			int openedCellsForTutorial = 0;
            for (int i = 0; i < sortedPlanterables.Count; ++i)
			{
                PlanterableType planterableType = sortedPlanterables[i];
				bool isOpened = planterableType.IsOpened;

				//Add grid cell
				GameObject plantingItem = NGUITools.AddChild(_plantingGrid.gameObject, cellPrefab);

				//Get script
				GrowingBedPlantingItemScript cell = plantingItem.GetComponent<GrowingBedPlantingItemScript>();
				if (cell != null)
				{
					cell.IconObject.SetSprite(planterableType.PrefabForUIName);

					// The last required resource of seed or fuel type becomes the main
					// requirement. Cells without one get no name, count, tooltip or tutorial
					// setup.
					Requirement mainRequirement = null;
					for (int k = 0; k < planterableType.RequiredResources.Count; ++k)
					{
						Requirement req = planterableType.RequiredResources[k];
						if (req.ResourceType.GenesisType == ResourceSubtypes.SEED_RESOURCE ||
						    req.ResourceType.GenesisType == ResourceSubtypes.FUEL_RESOURCE)
						{
							mainRequirement = req;
						}
					}

					if (mainRequirement != null)
					{
						// Zero-padded names keep the list order when sorted as text. For example,
						// i = 3 gives "a0003".
						plantingItem.name = "a" + i.ToString().PadLeft(4, '0');
						ResourceItem item = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(mainRequirement.ResourceType);
						if (item != null)
						{
							int count = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(mainRequirement, true);

							//Assured first item if don't have any seeds
							bool isAssuredFirstItem = count == 0 &&
								Toolbox.Instance.DynamicData.BedItems.CanPlantUsingZeroSeedCondition(item, bedController.BedType);


							cell.CountObject.text = "x " + 
                                (isAssuredFirstItem ? "1" : count.ToString());

							cell.RecipeForPlant = planterableType;

							//TUTORIAL
							if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
							{
								GrowingBedPlantDragDropItem dragDropGrowing = cell.GetComponentInChildren<GrowingBedPlantDragDropItem>();
								// The check for duplicates keeps the handler from being added
								// twice when a reused cell already has it. All other cells are
								// greyed out and cannot be dragged.
								if (openedCellsForTutorial == 0)
								{
									if(!dragDropGrowing.StartDragActions.Contains(UnblockThisToolbar))
									{
										dragDropGrowing.StartDragActions.Add(UnblockThisToolbar);
									}
								}
								else
								{
									cell.IconObject.color = UnityColorExt.BlockedColor;
									dragDropGrowing.enabled = false;
								}
							}

							TooltipParentObject tooltipParent = plantingItem.GetComponentInChildren<TooltipParentObject>();
							if (tooltipParent == null)
							{
								SystemInformationController.Debug("Cell MUST contains tooltip script, but it doesn't");
							}
							tooltipParent.DataForFilling = planterableType;
							tooltipParent.TooltipVisibility += ShowHideTooltip;

							++openedCellsForTutorial;
						}
					}

					// The lock display and drag enabling depend only on IsOpened, and they apply
					// to every cell.
					cell.CountParent.SetActive(isOpened);
					cell.LockSprite.SetActive(!isOpened);
					//Makes colour in different shade
					cell.IconObject.alpha = isOpened ? 1f : 0.5f;

					GrowingBedPlantDragDropItem dragDrop = cell.GetComponent<GrowingBedPlantDragDropItem>();
					if (dragDrop != null)
					{
						dragDrop.enabled = isOpened;
					}
				}
				else
				{
					SystemInformationController.Debug("GrowingBedPlantingItemScript script not found on planting dialog prefab!");
				}
			}

			// Asks the grid to lay the new cells out again.
			_plantingGrid.repositionNow = true;

			SetPositionUsingPivotScripts();

			TutorialHandleSet();
		}

		return isNewObjectCreated;
	}

	//TUTORIAL
	private void UnblockThisToolbar()
	{
		// Tell tutorial manager to go further
		Assets.Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Assets.Arch.Events.GoalAccomplishedEvent(this));
	}

	/// <summary>
	/// In the tutorial, puts a hand handle on the first cell and moves it to the window's pivot
	/// point over 1 second.
	/// </summary>
	private void TutorialHandleSet()
	{
		if(Toolbox.Instance.TutorialManager.IsTutorialStageNow)
		{
			Camera mainCamera    = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
			Camera UICamera      = Toolbox.Instance.UserInterfacesManagerController.UICamera;
			UIRoot uiRoot        = Toolbox.Instance.UIRoot;

			GrowingBedPlantingItemScript cell = _plantingGrid.GetComponentInChildren<GrowingBedPlantingItemScript>();

			var plainVectorPivot = GameObject.GetComponent<WindowPivotCenter>();

			_movingHandle = new MovingHandleDynamic("HandleHand", this);
			_movingHandle.Instantiate();
			_movingHandle.GameObject.transform.localPosition = cell.transform.localPosition;
			_movingHandle.SetSequence(new List<HandleMovingData>{new HandleMovingData{Point = plainVectorPivot.PivotPoint.transform.localPosition, Time = 1f}});
		}
	}

	/// <summary>
	/// Creates and positions a tooltip for the hovered planterable, or closes the open tooltip.
	/// </summary>
	private void ShowHideTooltip(GameObject objectToLinkWith, object data, bool isShow)
	{
		if (isShow)
		{
			PlanterableType planterable = data as PlanterableType;

			PlanterableTooltipController tooltip = new PlanterableTooltipController(planterable, Toolbox.Instance.UserInterfacesManagerController);
			tooltip.Instantiate();
			tooltip.SetParent(objectToLinkWith);
			tooltip.SetPositionUsingPivotScripts();
		}
		else
		{
			Toolbox.Instance.UserInterfacesManager.CloseTooltip();
		}
	}

	/// <summary>
	/// Prepares every growing bed for planting. It then hides each cell's children except the icon,
	/// so only the icon stays visible.
	/// </summary>
	public override void PrepareDraggableItemsToDrag()
	{
		Toolbox.Instance.DynamicData.BedItems.PrepareGrowingBedsToPlanting(true);

		if (_plantingGrid != null)
		{
			GrowingBedPlantingItemScript[] draggableItems = _plantingGrid.GetComponentsInChildren<GrowingBedPlantingItemScript>();
			for (int i = 0; i < draggableItems.Length; ++i)
			{
				GrowingBedPlantingItemScript plantingItem = draggableItems[i];

				foreach (Transform child in plantingItem.transform)
				{
					if (child != plantingItem.IconObject.transform)
					{
						child.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	protected override void ClearToolbar()
	{
		//Return it, cause attempt of moving object that was be removed.
		//That is why it should be visible object all the time.
		_plantingGrid.enabled = true;

		// Only direct children of the grid, which are the cells, are destroyed. Their own children
		// go with them.
		Transform[] childrenToDestroy = _plantingGrid.GetComponentsInChildren<Transform>();
		for (int i = 0; i < childrenToDestroy.Length; ++i)
		{
			if(childrenToDestroy[i].parent == _plantingGrid.transform)
			{
				NGUITools.Destroy(childrenToDestroy[i].gameObject);
			}
		}

		if(_movingHandle != null)
		{
			_movingHandle.Destroy();
		}

		// The base cleanup runs after the cells and the handle are gone.
		base.ClearToolbar();
	}
}
}
