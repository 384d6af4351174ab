/*
 * Places a stall in the scene and keeps its visuals in step with its StallItem. The stall spawns
 * with an airport ship as a child object. Taps on the stall trigger Bump, and taps on the stall or
 * the ship trigger Interact, except in bot friend mode. LinkEvents subscribes to zone updates and
 * to the item's events, which refresh the view, the NVT badge, the restore timer, the ship and the
 * otter character. UnLinkEvents undoes those subscriptions. Interact picks a popup, dialog,
 * toolbar or direct restore based on level availability, zone and StructureState.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Common;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Entities
{
	public class StallController:PlaceableController, IAnimation
	{
		private StallView _view;
		private StallNVT _NVT;
		private StallTimerController _timerNVT;
		private InputListener _inputListener;
		private InputListener _inputListenerShip;

		private string _currentAnimationName;
		private GameObject _shipPrefab;
		private GameObject _ship;
		private CharacterFieldController _otterFieldController;

		/// <summary>
		/// Resolves to "work" only when there is an order and its merchant is available; a missing
		/// order or an absent merchant both give "idle".
		/// </summary>
		private string _idleAnimationName
		{
			get
			{
				StallItem stallItem = Item as StallItem;
				if (stallItem.Order == null)
					return "idle";

				if (stallItem.Order.MerchantIsAvailable)
					return "work";
				else
					return "idle";
			}
		}



		/// <summary>
		/// With no order this falls back to plain "idle", not a bump. With an order, an available
		/// merchant gives "bump_work" and an absent one gives "bump".
		/// </summary>
		private string _bumpAnimationName
		{
			get
			{
				StallItem stallItem = Item as StallItem;
				if (stallItem.Order == null)
					return "idle";

				if (stallItem.Order.MerchantIsAvailable)
					return "bump_work";
				else
					return "bump";
			}
		}

		public StallController(StallItem item) : base(item, Toolbox.Instance.SceneController)
		{
			// Both prefabs load here so InstantiateController can spawn them later; the stall
			// prefab path comes from the stall type, while the ship prefab has a fixed resource
			// name.
			Prefab = Resources.Load<GameObject>(item.StallType.PrefabForScene);
			_shipPrefab = Resources.Load<GameObject>("AirportShip");
		}
		
		public override bool Instantiate()
		{
			bool result = base.Instantiate();
			
			if (result)
			{
				InstantiateController();
				
				OccupyPlace();
				
				ShowNVTPoints();
				
				ShowTimerNVT();
				
				LinkEvents();
				
				Update();  

				StallItem stallItem = Item as StallItem;
				// This runs last, after LinkEvents, so the handlers are already attached when
				// order timers are replaced and refreshed.
				stallItem.ReplaceOrderAndUpdateTimers(stallItem.Order);
			}
			
			return result;			
		}

		public override void InstantiateController()
		{
			base.InstantiateController();
			// The ship is parented under the stall, so the GetComponentsInChildren calls in
			// BlockPlaceableController also reach the ship's listeners and sprites.
			_ship = Object.Instantiate(_shipPrefab, GameObject.transform);

			_view = GameObject.GetComponent<StallView>();
			_view.Ship = _ship;
			_inputListener = GameObject.GetComponent<InputListener>();
			_inputListenerShip = _ship.GetComponent<InputListener>();
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			_inputListener.AddListener<PushEvent>(Bump);
			// In bot friend mode the stall still bumps on tap but never opens dialogs or toolbars.
			if (!Toolbox.Instance.isBotFriendModeActive)
			{
				_inputListener.AddListener<PushEvent>(Interact);
				_inputListenerShip.AddListener<PushEvent>(Interact);
			}

			StallItem stallItem = Item as StallItem;

			Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones += ShowNVTPoints;
			stallItem.Update += Update;
			stallItem.Update += ShowNVTPoints;
			stallItem.Update += ShowTimerNVT;
			stallItem.BlockPlaceableController += BlockPlaceableController;
			stallItem.OnMakeShipGOActive += HandleOnMakeShipGOActive;
			stallItem.OnMakeShipLanded += HandleOnMakeShipLanded;
			stallItem.OnShipAboutToArrive += HandleOnShipAboutToArrive;
			stallItem.OnShipAboutToDeparture += HandleOnShipAboutToDeparture;
			stallItem.OnShowCharacterFieldController += HandleOnShowCharacterFieldController;
		}

		public override void UnLinkEvents ()
		{
			base.UnLinkEvents ();
			// RemoveAllListeners clears every handler on both components, not only the ones this
			// class added.
			_inputListener.RemoveAllListeners();
			_inputListenerShip.RemoveAllListeners();
			StallItem stallItem = Item as StallItem;
			Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones -= ShowNVTPoints;
			stallItem.Update -= Update;
			stallItem.Update -= ShowNVTPoints;
			stallItem.Update -= ShowTimerNVT;
			stallItem.BlockPlaceableController -= BlockPlaceableController;
			stallItem.OnMakeShipGOActive -= HandleOnMakeShipGOActive;
			stallItem.OnMakeShipLanded -= HandleOnMakeShipLanded;
			stallItem.OnShipAboutToArrive -= HandleOnShipAboutToArrive;
			stallItem.OnShipAboutToDeparture -= HandleOnShipAboutToDeparture;
			stallItem.OnShowCharacterFieldController -= HandleOnShowCharacterFieldController;
		}

		public override void Interact(InputEvent e)
		{
			base.Interact(e);
			StallItem stallItem = Item as StallItem;
			if(stallItem.IsAvaliableOnThisLevel)
			{
			List<Assets.Common.Vector3> list = GridUtils.CalculatePositionWithShape(stallItem.StallType.Shape, stallItem.TryGetPosition());

			// The stall shape is expanded into the grid cells it covers at its current position,
			// and those cells are checked against the opened zones.
			if (!Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(list))
				ComingSoonFabric.InstantiateZoneClosedPopup(list);
			else
			{
				if (stallItem.State == StructureState.COMPLETE || stallItem.State == StructureState.COMPLETED_CLOTHES)
				{
					// Normal mode always qualifies. Friend mode qualifies only when the order's
					// slot has called for help.
					if (Toolbox.Instance.isNormalModeActive || (Toolbox.Instance.isFriendModeActive && stallItem.Order.HaveCalledHelpOnSlot()))
					{
						// Help time means the order's arrival time has passed but the merchant is
						// absent. For example, arrival 100 and now 120 with no merchant gives
						// true, and the tap then opens nothing here.
						bool isHelpTime = (stallItem.Order.OrderArrivalTime <= TimeUtils.CalculateNowTime()) &&
						                  !stallItem.Order.MerchantIsAvailable;

						if (!isHelpTime)
						{
							// Interagiu com uma ordem de fabricação em curso (order timer rodando)
							StallDialogController dialog = StallDialogController.CreateDialog(Item as StallItem, this);
							dialog.Instantiate();
						}
					}//Mode
					else if (Toolbox.Instance.isFriendModeActive && !(stallItem.Order.HaveCalledHelpOnSlot()))
					{
						Toolbox.Instance.UserInterfacesManager.PopupFlyingText.Show(Localization.Get("friends_no_help_needed"), GameObject.transform.position, true);
					}

				}// Completed
				else if (stallItem.State == StructureState.RESTORING && stallItem.TimeToFinishRestore <= 0)
				{
					stallItem.Restore();
				}
				else if(stallItem.State == StructureState.DESTROYED)
				{
						MoveToAndShowRestoringToolbar();
				}
				else if(stallItem.State == StructureState.RESTORING)
				{
					MoveToAndShowBoostRipeningTimer();
				}
			}//if onopened zone
			}//if avaliableonthesl
			else
			{
				string buildingName = stallItem.StallType.Name;
				string spriteName =  "coming_soon_merchant";
				string atlasName = "tf_tiser_merchart";
				// The localized template is filled with the level at which this stall type becomes
				// available.
				string valueKey = string.Format(Localization.Get("coming_soon_everything"), stallItem.StallType.LevelForAvailable);
				
				ComingSoonDialogController toolbar = ComingSoonFabric.CreateDialog(buildingName, spriteName, atlasName,valueKey );
				toolbar.Instantiate();
			}
		}

		public override void Bump(InputEvent e)
		{
			base.Bump(e);
			SwitchAnimation(_bumpAnimationName);
		}

		public override void Update()
		{
			base.Update();
			StallItem stallItem = Item as StallItem;
			_view.UpdateView(stallItem);
		}

		/// <summary>
		/// Passing true to GetComponentsInChildren includes inactive children. Sprites keep their
		/// RGB and only change alpha: 0.5 when blocked, 1 when unblocked.
		/// </summary>
		protected void BlockPlaceableController(bool shouldBeBlocked)
		{
			if (GameObject != null)
			{
				IsPlaceableControllerBlocked = shouldBeBlocked;

				InputListener[] inputListeners = GameObject.GetComponentsInChildren<InputListener>(true);
				foreach (var inputListener in inputListeners)
				{
					inputListener.IsBlocked = shouldBeBlocked;
				}

				float alpha = shouldBeBlocked ? 0.5f : 1f;

				Renderer[] renderers = GameObject.GetComponentsInChildren<Renderer>(true);
				for (int i = 0; i < renderers.Length; i++)
				{
					SpriteRenderer spriteRenderer = renderers[i] as SpriteRenderer;
					if (spriteRenderer != null)
						spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
				}
			}
		}

		public void MoveToAndInteract(InputEvent obj = null)
		{
			StallItem stallItem = Item as StallItem;

			Toolbox.Instance.UserInterfacesManager.CloseToolbar();
			// Any open toolbar closes first, and Interact(null) runs only once the camera has
			// reached the stall.
			CameraUtils.MoveToObject(GameObject, new UnityEngine.Vector3(0, 0, 0), delegate () { Interact(null);});
		}

		private void MoveToAndShowBoostRipeningTimer()
		{
			StallItem stallItem = Item as StallItem;
			// Nothing happens if this controller already has a boost toolbar open, so repeated
			// taps do not reopen it or move the camera again.
			if(Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(StallBoostRecoverController), this))
			{
				Toolbox.Instance.UserInterfacesManager.CloseToolbar();
				CameraUtils.MoveToObject(GameObject, new UnityEngine.Vector3(0, 0, 0), delegate () { 
					StallBoostRecoverController controller = StallBoostRecoverController.CreateToolbar(stallItem, this);
					controller.Instantiate();	
				});
			}
		}

		public void ShowNVTPoints()
		{
			StallItem stallItem = Item as StallItem;
			
			// The badge is rebuilt when it was never created or its GameObject has been destroyed;
			// otherwise it is shown and refreshed in place.
			if (_NVT != null && _NVT.GameObject == null || _NVT == null)
			{
				_NVT = new StallNVT(Item as StallItem, this);
				_NVT.Instantiate();
			}
			else
			{        	       
				ShowNVT(true);
				_NVT.Update();
			}
		}
		
		public void ShowNVT(bool isVisible)
		{
			StallItem stallItem = Item as StallItem;
			// At most one of the badge and the timer is active. For example, TimeToFinishRestore
			// 30 shows the timer and hides the badge, while 0 does the reverse, given isVisible is
			// true.
			bool isTimerOn = stallItem.TimeToFinishRestore > 0;
			
			if (_NVT != null && _NVT.GameObject != null)
			{
				_NVT.GameObject.SetActive(isVisible && !isTimerOn);
			}
			
			if (_timerNVT != null && _timerNVT.GameObject != null)
			{
				_timerNVT.GameObject.SetActive(isVisible && isTimerOn);
			}
		}
		
		public void ShowTimerNVT()
		{
			StallItem stallItem = Item as StallItem; 

			// This runs on every item update, so the timer is created only while restoring and
			// when one is not already open for this stall; any other toolbar closes first.
			if (stallItem.State == StructureState.RESTORING && Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(StallTimerController), this))
			{
				Toolbox.Instance.UserInterfacesManager.CloseToolbar();
				_timerNVT = new StallTimerController(stallItem, this); ;
				_timerNVT.Instantiate();
			}
		}


		private void MoveToAndShowRestoringToolbar()
		{
			StallItem stallItem = Item as StallItem;
			if(Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(StallRecoveryController), this))
			{
				Toolbox.Instance.UserInterfacesManager.CloseToolbar();
				CameraUtils.MoveToObject(GameObject, new UnityEngine.Vector3(0, 0, 0), delegate () { 
					StallRecoveryController controller = StallRecoveryController.CreateToolbar(stallItem, this);
					controller.Instantiate();	
				});
			}
		}

		private void HandleOnMakeShipGOActive(bool active)
		{
			// These handlers check for null because item events may fire before
			// InstantiateController has created the ship and view.
			if(_ship != null)
			{
				_ship.SetActive(active);
			}
		}
		private void HandleOnMakeShipLanded()
		{
			if(_view != null)
			{
				_view.MakeShipLanded();
				// After the ship lands the idle name is re-evaluated, which can switch the
				// animation to "work" if the merchant is now available.
				SwitchAnimation(_idleAnimationName);
			}
		}
		private void HandleOnShipAboutToArrive(int seconds, System.Action callback)
		{
			if(_view != null)
			{
				_view.MakeShipArrive(seconds, callback);
			}
		}
		private void HandleOnShipAboutToDeparture(int secondsToFlyAway, System.Action callback)
		{
			if(_view != null)
			{
				_view.MakeShipDeparture(secondsToFlyAway, callback);
				SwitchAnimation(_idleAnimationName);
			}
		}

		private void HandleOnShowCharacterFieldController(bool show)
		{
			// The otter is looked up through a static id on StallItem, so the same character is
			// shown or hidden for any stall.
			CharacterItem otterType = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(StallItem.OtterTypeId);
			if (otterType == null)
			{
				SystemInformationController.Debug("No characterType with Id: " + StallItem.OtterTypeId, false);
				return;
			}

			// The _otterFieldController check makes repeated show or hide calls do nothing.
			// Showing frees the character and drops its current craft before creating its field
			// controller, and hiding blocks it and removes that controller.
			if (show && _otterFieldController == null)
			{
				otterType.Avaliability = CharacterState.FREE;
				otterType.RemoveCurrentCraft(false);
				_otterFieldController = otterType.CalculateDynamicData();
			}
			else if (!show && _otterFieldController != null)
			{
				otterType.Avaliability = CharacterState.BLOCKED;
				otterType.RemoveFieldController();
				_otterFieldController = null;
			}
		}

		
		public void SwitchAnimation(string animationName)
		{
			// The name is stored so PlayActiveAnimation can replay it later, even if no view
			// exists yet.
			_currentAnimationName = animationName;
			PlayActiveAnimation();
		}
		
		public void PlayActiveAnimation()
		{
			if (_view != null)
				_view.PlayAnimation(_currentAnimationName);
		}
		
		public void StopActiveAnimation()
		{
			if (_view != null)
				_view.StopAnimations();

			// The idle name is only stored here, not played; the next PlayActiveAnimation call
			// starts it.
			_currentAnimationName = _idleAnimationName;
		}
	}
}
