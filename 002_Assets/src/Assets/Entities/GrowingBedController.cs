/*
 * Shows and drives the scene object for one growing bed, kept in step with its BedItem. The
 * constructor loads the bed, ready-marker and collect-effect prefabs. Instantiate then builds the
 * object, finds the BedView, subscribes to the BedItem's events and shows whatever is already
 * planted. After that, model events call back into PlantPlanterable, CollectPlanterable, Update
 * and the block handlers. Taps are routed by state: an empty bed opens the planting toolbar, a
 * ripe plant opens the harvest toolbar, and an unripe plant opens the ripening timer. While
 * something is planted, the bed's polygon collider is stored in the view and removed, and
 * collecting rebuilds it.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using System;
using System.Linq;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
	public class GrowingBedController : MovableController
	{
		/// <summary>
		/// Controller of the thing growing in this bed. PlantPlanterable sets it and
		/// CollectPlanterable clears it, so null means nothing is shown as planted.
		/// </summary>
		private PlanterableController _plantedRecipeController = null;
		private BedView _view = null;

		/// <summary>
		/// Instance of the just-collected effect, parented to the bed. DrawCollectEffect destroys
		/// the previous instance before making a new one.
		/// </summary>
		private GameObject _effectsReadyState = null;
		/// <summary>
		/// Ready marker currently attached to the planted object. Update replaces it on each call
		/// while the bed is ripe.
		/// </summary>
		private GameObject _readyToCollect = null;
		private GameObject _prefabReadyToCollect = null;
		private GameObject _prefabJustCollected = null;

		public GrowingBedController(BedItem item, Controller parent) : base(item, parent)
		{
			BedItem bedItem = item as BedItem;

			Prefab = AssetBundleLoader.GetAsset<GameObject>(bedItem.BedType.PrefabForSceneName);
			_prefabReadyToCollect = AssetBundleLoader.GetAsset<GameObject>("GrowingBed_ReadyToCollect");

			string prefabName = "GrowingBed_CollectedEffect";
			// Only WATER_BED gets its own collect effect. Subtypes not listed keep the default
			// name set just above.
			switch (item.BedType.Subtype)
			{
				case BedSubtype.EARTHEN_BED:
					prefabName = "GrowingBed_CollectedEffect";
					break;
				case BedSubtype.WATER_BED:
					prefabName = "GrowingBed_WaterCollectEffect";
					break;
				case BedSubtype.MILK_TREE_ACT_LIKE_BED:
					prefabName = "GrowingBed_CollectedEffect";
					break;
				case BedSubtype.EGG_TREE_ACT_LIKE_BED:
					prefabName = "GrowingBed_CollectedEffect";
					break;
			}

			_prefabJustCollected = AssetBundleLoader.GetAsset<GameObject>(prefabName);
		}

		/// <summary>
		/// Adds the given listener to the bed's main input listener, or clears that listener's
		/// collider callback. It does nothing until LinkEvents has set _mainInputListener. Removal
		/// takes no argument, so the passed listener does not matter when removing.
		/// </summary>
		private void MakeReadyForPlanting(bool adding, Action<Collider2D> listener)
		{
			if (_mainInputListener != null)
			{
				if (adding)
				{
					_mainInputListener.AddColliderListener(listener);
				}
				else
				{
					_mainInputListener.RemoveColliderListener();
				}
			}
		}

		/// <summary>
		/// Does the same as MakeReadyForPlanting, but on the InputListener found under the planted
		/// object. It does nothing when nothing is planted.
		/// </summary>
		private void MakeReadyForCollecting(bool adding, Action<Collider2D> listener)
		{
			if (_plantedRecipeController != null)
			{
				InputListener recipeInput = _plantedRecipeController.GameObject.GetComponentInChildren<InputListener>();
				if (adding)
				{
					recipeInput.AddColliderListener(listener);
				}
				else
				{
					recipeInput.RemoveColliderListener();
				}
			}
		}

		/// <summary>
		/// Brings the view in line with the BedItem. While the state is Ripe, each call destroys
		/// the old ready marker and makes a new one, so repeated calls still leave a single marker.
		/// </summary>
		public override void Update()
		{
			BedItem bedItem = Item as BedItem;
			if (_view != null)
			{
				if (_view.AlwaysPlantedThing != null)
				{
					// The always-planted object is visible only while the bed is empty.
					_view.AlwaysPlantedThing.SetActive(bedItem.IsEmpty);
				}

				if(_plantedRecipeController != null)
				{
					_plantedRecipeController.ChangeState(bedItem.CurrentState);

					if (bedItem.CurrentState == PlanterableState.Ripe)
					{
						if (_readyToCollect != null)
						{
							GameObject.Destroy(_readyToCollect);
						}
						GameObject readyToCollect = GameObject.Instantiate(_prefabReadyToCollect) as GameObject;
						_readyToCollect = readyToCollect;
						readyToCollect.transform.parent = _plantedRecipeController.GameObject.transform;
						// A local z of -0.2 puts the marker in front of the planted object, which
						// sits at -0.1.
						readyToCollect.transform.localPosition = new Vector3(0.0f, 0.0f, -0.2f);
						Renderer plantedThingRenderer = _plantedRecipeController.GameObject.GetComponentInChildren<Renderer>();
						var renderersInReady = readyToCollect.GetComponentsInChildren<Renderer>();
						for (int i = 0; i < renderersInReady.Length; ++i)
						{
							// The marker draws 3 sorting steps above the planted thing. For
							// example, a planted renderer at order 10 gives the marker order 13.
							renderersInReady[i].sortingOrder = plantedThingRenderer.sortingOrder + 3;
						}

						// In drag-collecting mode, a bed that has just turned ripe also gets ready
						// for collecting.
						if(Toolbox.Instance.DynamicData.DragCollectingModeActive)
						{
							bedItem.PrepareToCollecting(true);
						}
					}
				}
			}
		}

		/// <summary>
		/// The order of these calls matters. InstantiateController sets _view, and PlantPlanterable
		/// and Update both need it. LinkEvents sets up the bed's listener and model subscriptions
		/// before the first planting and refresh. None of this runs when the base did not create a
		/// new object.
		/// </summary>
		public override bool Instantiate()
		{
			bool isNewObjectCreated = base.Instantiate();
			if (isNewObjectCreated)
			{
				InstantiateController();
				OccupyPlace();
				LinkEvents();

				PlantPlanterable();

				Update();
			}

			return isNewObjectCreated;
		}

		public override void InstantiateController()
		{
			base.InstantiateController();

			//Find and set all graphics components
			_view = GameObject.GetComponent<BedView>();
		}

		/// <summary>
		/// Subscribes the handlers to the BedItem's model events, plus this controller's buy and
		/// move events. The base LinkEvents runs last.
		/// </summary>
		public override void LinkEvents()
		{
			BedItem bedItem = Item as BedItem;

			_mainInputListener = GameObject.GetComponent<InputListener>();
			if (_mainInputListener != null)
			{
				_mainInputListener.AddListener<PushEvent>(MoveToAndShowPlantingToolbar);
			}

			bedItem.Planted += PlantPlanterable;
			bedItem.Collected += CollectPlanterable;

			bedItem.Update += Update;

			bedItem.PrepareForPlantingEvent += MakeReadyForPlanting;
			bedItem.PrepareForCollectingEvent += MakeReadyForCollecting;
			bedItem.ShowBoostDialog += MoveToAndShowBoostToolbar;

			bedItem.BlockPlanterable += BlockPlanterable;
			bedItem.BlockPlaceableController += BlockPlaceableController;

			OnItemToBeBought += ThisThingBuyed;
			ItemMoved += ThisThingMoved;

			base.LinkEvents();
		}

		/// <summary>
		/// Opens the harvest toolbar for a ripe plant, unless that toolbar is already open for this
		/// bed. The toolbar is created inside the callback passed to CameraUtils.MoveToObject. An
		/// unripe plant opens the ripening timer instead.
		/// </summary>
		public void MoveToAndShowCollectHarvestToolbar(InputEvent e)
		{
			BedItem bedItem = Item as BedItem;
			if (bedItem.CurrentPlanterable != null)
			{
				if(bedItem.CurrentState == PlanterableState.Ripe)
				{
					if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(GrowingBedCollectHarvestController), this))
					{
						Toolbox.Instance.UserInterfacesManager.CloseToolbar();

						PlayBumpGrowingBed(bedItem.BedType.Subtype);

						CameraUtils.MoveToObject(GameObject, Vector3.zero,
							() =>
							{
								GrowingBedCollectHarvestController harvestController = GrowingBedCollectHarvestController.CreateToolbar(bedItem, this);
								harvestController.Instantiate();
							});
					}
				}
				else
				{
					MoveToAndShowBoostToolbar();
				}
			}
		}

		/// <summary>
		/// Nothing happens while isTlenFarmModeActive is set. The animation flag is handed to the
		/// planted controller before it shows its timer.
		/// </summary>
		public void MoveToAndShowBoostToolbar(bool haveAnimation = true)
		{
			if (!Toolbox.Instance.isTlenFarmModeActive)
			{
				Toolbox.Instance.UserInterfacesManager.CloseToolbar();
				_plantedRecipeController.PlayAnimation = haveAnimation;
				_plantedRecipeController.MoveToAndShowRipeningTimer();
			}
		}

		/// <summary>
		/// The planting toolbar opens only when all three hold: the state is Empty, no planterable
		/// is set, and isTlenFarmModeActive is off.
		/// </summary>
		public void MoveToAndShowPlantingToolbar(InputEvent e)
		{
			BedItem bedItem = Item as BedItem;
			if (bedItem.CurrentState == PlanterableState.Empty &&
				bedItem.CurrentPlanterable == null &&
				!Toolbox.Instance.isTlenFarmModeActive)
			{
				if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(GrowingBedPlanterableController), this))
				{
					Toolbox.Instance.UserInterfacesManager.CloseToolbar();

					PlayBumpGrowingBed(bedItem.BedType.Subtype);

					CameraUtils.MoveToObject(GameObject, Vector3.zero,
						() =>
					{
						GrowingBedPlanterableController planterableController = GrowingBedPlanterableController.CreateToolbar(bedItem, this);
						planterableController.Instantiate();
					});
				}
			}
		}

		/// <summary>
		/// Builds the planted object's controller and instantiates it. Pushes on that object are
		/// hooked to the harvest handler, and the object is placed at the view's pivot with z -0.1.
		/// Nothing happens unless both _view and a current planterable exist.
		/// </summary>
		private void PlantPlanterable()
		{
			BedItem bedItem = Item as BedItem;

			if (_view != null && bedItem.CurrentPlanterable != null)
			{
				_plantedRecipeController = bedItem.CurrentPlanterable.GetController(this);
				_plantedRecipeController.Instantiate();
				_plantedRecipeController.RegisterListener<PushEvent>(true, MoveToAndShowCollectHarvestToolbar);

				Vector3 pivotPosition = _view.PlanterablePivot.transform.localPosition;
				pivotPosition.z = -0.1f;
				_plantedRecipeController.GameObject.transform.localPosition = pivotPosition;

				// The bed's collider shape is saved in the view and the component is destroyed, so
				// the bed's polygon takes no hits while something grows. CollectPlanterable
				// rebuilds it from this holder.
				PolygonCollider2D collider2D = GameObject.GetComponent<PolygonCollider2D>();
				_view.HolderForMainCollider = new BedView.ColliderHolder(collider2D);
				GameObject.Destroy(collider2D);

				//add renderers of planted thing into renderers for changing color in draging process recipe
				_plantedRecipeController.AllRenderers.ForEach(
					elem =>
					{
						_allRenderers.Add(elem);
					});

				// This flag works once. The first planting after it was set clears it and prepares
				// every growing bed for planting.
				if(Toolbox.Instance.DynamicData.BedItems.BlockPlantingUntilPressedBedUsed)
				{
					Toolbox.Instance.DynamicData.BedItems.BlockPlantingUntilPressedBedUsed = false;
					Toolbox.Instance.DynamicData.BedItems.PrepareGrowingBedsToPlanting(true);
				}

				PlayPlantGrowingBed(bedItem.BedType.Subtype);

				Update();
			}
		}

		/// <summary>
		/// Collects the harvest. It restores the bed collider, adding the component if it is
		/// missing, then plays the sound and draws the effect. Each producing resource is dropped
		/// at the planted object's world position. Finally it destroys the planted object and
		/// refreshes the view.
		/// </summary>
		private void CollectPlanterable()
		{
			BedItem bedItem = Item as BedItem;

			if (_plantedRecipeController != null && _plantedRecipeController.GameObject != null)
			{
				PolygonCollider2D collider2D = GameObject.GetComponent<PolygonCollider2D>();
				if (collider2D == null)
				{
					collider2D = GameObject.AddComponent<PolygonCollider2D>();
				}

				collider2D.points = _view.HolderForMainCollider.Points;
				collider2D.offset = _view.HolderForMainCollider.Offset;

				PlayCollectGrowingBed(bedItem.BedType.Subtype);

				// This must run before the planted object is destroyed below, because
				// DrawCollectEffect reads that object's renderers.
				DrawCollectEffect();

				PlanterableItem runtimeData = _plantedRecipeController.Item as PlanterableItem;

				for (int i = 0; i < runtimeData.PlanterableType.ProducingResources.Count; ++i)
				{
					Requirement req = runtimeData.PlanterableType.ProducingResources[i];

					Toolbox.Instance.RequirementsManager.DropAndCollect(
						req, 
						_plantedRecipeController.GameObject.transform.position,
						true);
				}

				GameObject.Destroy(_plantedRecipeController.GameObject);
				_plantedRecipeController = null;

				//Drawing effect

				if (_prefabJustCollected != null)
				{
					Animator hintAnimator = _effectsReadyState.GetComponentInChildren<Animator>();
				}

				Update();
			}
			else
			{
				SystemInformationController.Debug("Trying to canBeCollected recipe, but it's not exist! Something goes wrong...");
			}
		}

		/// <summary>
		/// Replaces the collect effect and rebuilds _allRenderers from the bed's current child
		/// renderers. The new effect is sorted 3 above the highest renderer of the planted thing,
		/// counting inactive ones too. For example, orders 5, 8 and 7 give the effect order 11.
		/// </summary>
		private void DrawCollectEffect()
		{
			if (_effectsReadyState != null)
			{
				GameObject.Destroy(_effectsReadyState);
			}

			_allRenderers = GameObject.GetComponentsInChildren<Renderer>().ToList();

			if (_prefabJustCollected != null && _plantedRecipeController.GameObject != null)
			{
				Renderer[] renderers = _plantedRecipeController.GameObject.GetComponentsInChildren<Renderer>(true);
				Renderer highestSortingOrderRenderer = null;
				int highestSortingOrder = int.MinValue;
				for (int i = 0; i < renderers.Length; ++i)
				{
					Renderer rend = renderers[i];
					if (highestSortingOrderRenderer == null || highestSortingOrder < rend.sortingOrder)
					{
						highestSortingOrder = rend.sortingOrder;
						highestSortingOrderRenderer = rend;
					}
				}

				_effectsReadyState = GameObject.Instantiate(_prefabJustCollected) as GameObject;
				_effectsReadyState.transform.parent = GameObject.transform;
				// A z of -0.3 places the effect in front of both the ready marker (-0.2) and the
				// planted object (-0.1).
				_effectsReadyState.transform.localPosition = new Vector3(0.0f, 0.0f, -0.3f);
				var  renderersInReady = _effectsReadyState.GetComponentsInChildren<Renderer>();
				for (int i = 0; i < renderersInReady.Length; ++i)
				{
					renderersInReady[i].sortingOrder = highestSortingOrderRenderer.sortingOrder + 3;
				}
			}
		}

		public override void FinishMovingObject(Assets.Arch.Events.Event e)
		{
			BedItem bedItem = Item as BedItem;
			// The old position is copied before the base call, so it still holds the place the bed
			// was moved from.
			Assets.Common.Vector3 oldPosition = _oldPosition;

			base.FinishMovingObject(e);

			// For a ripe bed, the OSPSystem entry moves from the old position to the new one.
			if (bedItem.CurrentState == PlanterableState.Ripe)
			{
				Toolbox.Instance.OSPSystem.RemovePosition(oldPosition);
				Toolbox.Instance.OSPSystem.AddPosition(bedItem.Position);
			}
		}

		/// <summary>
		/// Blocks the bed while the purchase is sent to the server, using the last saved position
		/// and the rotation.
		/// </summary>
		private void ThisThingBuyed()
		{
			BedItem bedItem = Item as BedItem;
			BlockPlaceableController(true);
			bedItem.BuyingQueryToServer(_lastSavedPosition, IsRotated);
		}

		/// <summary>
		/// Blocks the bed while the move is sent to the server, using the last saved position and
		/// the rotation.
		/// </summary>
		private void ThisThingMoved()
		{
			BedItem bedItem = Item as BedItem;
			BlockPlaceableController(true);
			bedItem.FinishMovingQueryToServer(_lastSavedPosition, IsRotated);
		}

		/// <summary>
		/// Blocks or unblocks input on the planted thing and tints it either with the blocked color
		/// or white. Sprite renderers are tinted through their color, and other renderers through
		/// their material. Unblocking calls Update to restore the ripe-state visuals.
		/// </summary>
		public void BlockPlanterable(bool shouldBeBlocked)
		{
			if(GameObject != null && _plantedRecipeController != null)
			{
				Color newColor = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;
				// Changing message properties
				foreach (InputListener listener in _plantedRecipeController.GameObject.GetComponentsInChildren<InputListener>())
				{
					listener.IsBlocked = shouldBeBlocked;
				}

				foreach (Renderer renderer in _plantedRecipeController.GameObject.GetComponentsInChildren<Renderer>(true))
				{
					if (renderer is SpriteRenderer)
					{
						(renderer as SpriteRenderer).color = newColor;
					}
					else
					{
						renderer.material.color = newColor;
					}
				}

				if(!shouldBeBlocked)
				{
					Update();
				}
			}
		}

        /// <summary>
        /// Plays the sound for tapping a bed. The milk and egg tree subtypes share the earthen
        /// click, water beds have their own sound, and unlisted subtypes play nothing.
        /// </summary>
        public void PlayBumpGrowingBed(BedSubtype type)
        {
            switch (type)
            {
                case BedSubtype.EARTHEN_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Garden_Click");
                    break;
                case BedSubtype.WATER_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Water_Touch");
                    break;
                case BedSubtype.MILK_TREE_ACT_LIKE_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Garden_Click");
                    break;
                case BedSubtype.EGG_TREE_ACT_LIKE_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Garden_Click");
                    break;
            }
        }

        public void PlayPlantGrowingBed(BedSubtype type)
        {
            switch (type)
            {
                case BedSubtype.EARTHEN_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Planting");
                    break;
                case BedSubtype.WATER_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Water_Touch_02");
                    break;
                case BedSubtype.MILK_TREE_ACT_LIKE_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Planting");
                    break;
                case BedSubtype.EGG_TREE_ACT_LIKE_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Planting");
                    break;
            }
        }

        /// <summary>
        /// For collecting, the tree subtypes use the water sound rather than the earthen sickle.
        /// </summary>
        public void PlayCollectGrowingBed(BedSubtype type)
        {
            switch (type)
            {
                case BedSubtype.EARTHEN_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Sickle");
                    break;
                case BedSubtype.WATER_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Water_Touch_01");
                    break;
                case BedSubtype.MILK_TREE_ACT_LIKE_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Water_Touch_01");
                    break;
                case BedSubtype.EGG_TREE_ACT_LIKE_BED:
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Water_Touch_01");
                    break;
            }
        }
    }
}
