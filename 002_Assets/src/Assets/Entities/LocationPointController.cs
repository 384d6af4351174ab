/*
 * Drives the scene object of one location point. It spawns the point's prefab and subscribes to
 * the point item's events and to zone updates. On each Update it picks which of three floating
 * toolbars to show from the point's state and timers, and each Show/Create method destroys the
 * other two before it creates or refreshes its own. Player taps go through Interact, which in
 * normal mode opens dialogs, claims rewards, opens a boost toolbar or finishes a restore.
 * Instantiate runs InstantiateController, LinkEvents and Update in that order, and UnLinkEvents
 * detaches the handlers LinkEvents attached.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;


namespace Assets.Entities
{
	public class LocationPointController : Controller 
	{
		private GameObject _prefabReadyToCollect;
		private InputListener _mainInputListener;
		private GameObject _gradeEffectPrefab;
		/// <summary>
		/// Created the first time the restore effect plays and reused after that.
		/// </summary>
		private ParticleSystem _gradeEffect;
		private LocationPointRestoreTimerNVT _restoreTimerNVT;
		private LocationPointFreeOrBlockedNVT _freeToResearchNVT;
		private LocationInProgressOrReadyNVT _inProgressOrReadyNVT;

		public LocationPointController(LocationPointItem item, LocationController parent)
			: base(item, parent)
		{
			// The prefab name comes from the point type; Resources.Load returns null when no
			// resource has that name.
			Prefab = Resources.Load<GameObject>(item.LocationPointType.PrefabForSceneName);
		}

		public override void InstantiateController()
		{
			base.InstantiateController();

			// GameObject must exist before LinkEvents, which reads the InputListener from it.
			GameObject = Object.Instantiate<GameObject>(Prefab);
			_prefabReadyToCollect = AssetBundleLoader.GetAsset<GameObject>("GrowingBed_ReadyToCollect");
			_gradeEffectPrefab = AssetBundleLoader.GetAsset<GameObject>("teaHouseGradeEffect");
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			// Taps are wired only when the prefab carries an InputListener; OpenMainDialog still
			// reaches Interact without one.
			_mainInputListener = GameObject.GetComponent<InputListener>();

			var item = Item as LocationPointItem;
			if (_mainInputListener != null)
				_mainInputListener.AddListener<PushEvent>(Interact);
			item.Update += Update;
			item.OpenPointDialog += OpenMainDialog;
			item.PointRestored += PointRestored;
			item.OnLocationBlocked += Block;
			item.OnPlayRestoreEffect += PlayRestoreEffect;
			// Zone changes re-run Update, so the toolbar sprite follows zone opening.
			MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.OnUpdateZones += Update;

			// The restore toolbar request is subscribed only for points that are blocked when
			// events are linked.
			if (item.State == StructureState.BLOCKED)
				item.MoveToAndShowRestoreToolbar += OpenRestoreToolbar;
		}

		public override bool Instantiate()
		{
			bool res = base.Instantiate();
			if (res)
			{
				InstantiateController();
				LinkEvents();
				// Update right after linking shows the toolbar that matches the point's current
				// state.
				Update();
			}

			return res;
		}

		public void OpenMainDialog()
		{
			Interact(null);
		}

		private void ShowResearchInProgressNVT()
		{
			if (_freeToResearchNVT != null)
			{
				_freeToResearchNVT.Destroy();
				_freeToResearchNVT = null;
			}
			if (_restoreTimerNVT != null)
			{
				_restoreTimerNVT.Destroy();
				_restoreTimerNVT = null;
			}

			// The existing toolbar is reused only while its GameObject is still set; otherwise a
			// new one is built.
			if (_inProgressOrReadyNVT != null && _inProgressOrReadyNVT.GameObject != null)
				_inProgressOrReadyNVT.Update();
			else
			{
				_inProgressOrReadyNVT = new LocationInProgressOrReadyNVT(Item as LocationPointItem, this);
				_inProgressOrReadyNVT.Instantiate();
			}
		}

		private void ShowRestoreInProgressNVT()
		{
			if (_freeToResearchNVT != null)
			{
				_freeToResearchNVT.Destroy();
				_freeToResearchNVT = null;
			}

			if (_inProgressOrReadyNVT != null)
			{
				_inProgressOrReadyNVT.Destroy();
				_inProgressOrReadyNVT = null;
			}

			if (_restoreTimerNVT != null && _restoreTimerNVT.GameObject != null)
				_restoreTimerNVT.Update();
			else
			{
				_restoreTimerNVT = new LocationPointRestoreTimerNVT(Item as LocationPointItem, this);
				_restoreTimerNVT.Instantiate();
			}
		}

		private void CreateOrUpdateStaticNVT()
		{
			if (_inProgressOrReadyNVT != null)
			{
				_inProgressOrReadyNVT.Destroy();
				_inProgressOrReadyNVT = null;
			}

			if (_restoreTimerNVT != null)
			{
				_restoreTimerNVT.Destroy();
				_restoreTimerNVT = null;
			}

			if (_freeToResearchNVT == null || _freeToResearchNVT.GameObject == null)
			{
				_freeToResearchNVT = new LocationPointFreeOrBlockedNVT(Item as LocationPointItem, this);
				_freeToResearchNVT.Instantiate();
			}
			else
				_freeToResearchNVT.Update();
		}

		/// <summary>
		/// Hides or shows whichever toolbars exist, for example while the restore toolbar is open;
		/// each existing toolbar must still have its GameObject.
		/// </summary>
		public void ShowNVT(bool isVisible)
		{
			if (_freeToResearchNVT != null)
				_freeToResearchNVT.GameObject.SetActive(isVisible);

			if (_restoreTimerNVT != null)
				_restoreTimerNVT.GameObject.SetActive(isVisible);

			if (_inProgressOrReadyNVT != null)
				_inProgressOrReadyNVT.GameObject.SetActive(isVisible);
		}

		/// <summary>
		/// Unlike the Show methods, this does not destroy the other toolbars; it only makes sure
		/// the ready toolbar exists and refreshes it.
		/// </summary>
		private void ResearchCompleted()
		{
			if (_inProgressOrReadyNVT == null || _inProgressOrReadyNVT.GameObject == null)
			{
				_inProgressOrReadyNVT = new LocationInProgressOrReadyNVT(Item as LocationPointItem, this);
				_inProgressOrReadyNVT.Instantiate();
			}
			_inProgressOrReadyNVT.Update();
		}

		private void PointRestored()
		{
			var pointItem = Item as LocationPointItem;
			var parentLocation = Parent.Item as LocationItem;

			// Если это была зона рестора и в локации есть еще зоны для рестора, то нужно их разблокировать.
			var itemForRestore = parentLocation.SearchForAvaliableToRestorePoint();
			if (itemForRestore != null)
				itemForRestore.TriggerOnUpdateControllerEvent();

			// Each restore reward is dropped at this point's world position and collected.
			for (var i = 0; i < pointItem.LocationPointType.RewardForRestore.Count; i++)
			{
				var reward = pointItem.LocationPointType.RewardForRestore[i];
				MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(reward, GameObject.transform.position, true);
			}
		}

		private void Block(bool shouldBeBlocked)
		{
			if (_inProgressOrReadyNVT != null)
				_inProgressOrReadyNVT.Block(shouldBeBlocked);
			if (_freeToResearchNVT != null)
				_freeToResearchNVT.Block(shouldBeBlocked);
			if (_mainInputListener != null)
				_mainInputListener.IsBlocked = shouldBeBlocked;
		}

		/// <summary>
		/// Does nothing outside normal mode. A point whose type is not yet opened shows a
		/// coming-soon dialog with the type's availability level. An opened point on a closed zone
		/// shows the zone-closed popup. Otherwise the branch follows the point state.
		/// </summary>
		private void Interact(InputEvent obj)
		{
			var item = Item as LocationPointItem;
			var parentItem = Parent.Item as LocationItem;

			if (MonoSingleton<Toolbox>.Instance.isNormalModeActive)
			{
				if (item.LocationPointType.IsOpened())
				{
					// The zone check uses the parent location's shape and position, not the
					// point's own.
					var zoneLocationPositions = GridUtils.CalculatePositionWithShape(parentItem.LocationType.Shape, parentItem.Position);
					if (MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(zoneLocationPositions))
					{
						if (item.State == StructureState.COMPLETE)
						{
							var dialog = LocationDialogController.CreateDialog(new LocationDialogItem(item), this);
							if (_inProgressOrReadyNVT != null)
								_inProgressOrReadyNVT.Update();
							dialog.Instantiate();
						}
						else if (item.State == StructureState.PRODUCING && item.ResearchTimeLeft == 0)
						{
							// Research is finished here (PRODUCING with zero time left). The
							// rewards are offered only if they fit in storage; otherwise the tap
							// does nothing.
							if (MonoSingleton<Toolbox>.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(item.Rewards))
							{
								MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogRewardWindow(item.Rewards, new RequirementRewardWindowDialogItem.RewardsData(), item.ClaimRewards);
								if (_inProgressOrReadyNVT != null)
									_inProgressOrReadyNVT.Update();
							}
						}
						else if (item.State == StructureState.PRODUCING)
						{
							var dialog = LocationInProgressDialogController.CreateDialog(new LocationDialogItem(item), this);
							if (_inProgressOrReadyNVT != null)
								_inProgressOrReadyNVT.Update();
							dialog.Instantiate();
						}
						else if (item.State == StructureState.DESTROYED && item.RestoreTimeLeft > 0)
						{
							// The restore is still running, so the camera moves to the point and
							// the boost toolbar is created in the move callback.
							CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
							{
								var toolbar = LocationBoostController.CreateToolbar(item, this);
								toolbar.Instantiate();
							});
						}
						else if (item.State == StructureState.DESTROYED && item.RestoreTimeLeft <= 0)
						{
							// The restore timer has run out, so the tap completes the restore
							// directly.
							item.Restore();
						}
						else if (item.State == StructureState.BLOCKED)
						{
							// Tapping a blocked point redirects to the first blocked point of the
							// location, which may be a different point from this one.
							var itemForRestore = (Parent.Item as LocationItem).SearchForAvaliableToRestorePoint();
							if (itemForRestore != null)
								itemForRestore.MoveToForRestoring();
						}
					}
					else
					{
						ComingSoonFabric.InstantiateZoneClosedPopup(zoneLocationPositions);
					}
				}
				else
				{
					var dialog = ComingSoonFabric.CreateDialog(item.LocationPointType.Name, parentItem.LocationType.ComingSoonLocalizationKey, 
						parentItem.LocationType.ComingSoonSprite, string.Format(Localization.Get("coming_soon_everything"), item.LocationPointType.AvailabilityLevel));
					dialog.Instantiate();
				}
			}
		}

		/// <summary>
		/// The checks run in order, so a PRODUCING point with ResearchTimeLeft 0 takes the ready
		/// branch. A state that matches none of them leaves the current toolbar as it is.
		/// </summary>
		public override void Update()
		{
			var item = Item as LocationPointItem;
			var parentItem = Parent.Item as LocationItem;

			if (item.State == StructureState.COMPLETE)
			{
				CreateOrUpdateStaticNVT();
			}
			else if (item.State == StructureState.PRODUCING && item.ResearchTimeLeft == 0)
			{
				// The location position stays registered with OSPSystem while a research result
				// waits to be collected.
				MonoSingleton<Toolbox>.Instance.OSPSystem.AddPosition(parentItem.Position);
				ResearchCompleted();
			}
			else if (item.State == StructureState.PRODUCING && item.ResearchTimeLeft > 0)
			{
				ShowResearchInProgressNVT();
			}
			else if (item.State == StructureState.DESTROYED && item.RestoreTimeLeft > 0)
			{
				ShowRestoreInProgressNVT();
			}
			else if (item.State == StructureState.DESTROYED && item.RestoreTimeLeft <= 0)
			{
				CreateOrUpdateStaticNVT();
			}
			else if (item.State == StructureState.BLOCKED)
			{
				CreateOrUpdateStaticNVT();			
			}

			// Scans every point of the parent location. Example: with two points where only the
			// other one is ready, the position stays registered; it is removed only when no point
			// is ready.
			bool inProgressWasLeft = false;
			for (var i = 0; i < parentItem.LocationPoints.Count; i++)
			{
				var pointItem = parentItem.LocationPoints[i];
				inProgressWasLeft |= pointItem.State == StructureState.PRODUCING && pointItem.ResearchTimeLeft == 0;
			}

			if (!inProgressWasLeft)
				MonoSingleton<Toolbox>.Instance.OSPSystem.RemovePosition(parentItem.Position);
		}

		private void OpenRestoreToolbar()
		{
			var item = Item as LocationPointItem;
			// The open toolbar is closed first; ToolbarNotOpenedNow then decides whether to move
			// the camera and open the restore toolbar.
			MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(LocationRestoreToolbar), this))
			{
				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
				CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
				{
					var toolbar = LocationRestoreToolbar.CreateToolbar(item, this);
					toolbar.Instantiate();
				});
			}
		}

		private void PlayRestoreEffect()
		{
			if (_gradeEffect == null)
			{
				// The effect is parented to the point and created once; later calls only replay
				// it.
				var effect = Object.Instantiate<GameObject>(_gradeEffectPrefab, GameObject.transform);
				effect.transform.localPosition = Vector3.zero;
				_gradeEffect = effect.GetComponent<ParticleSystem>();
				_gradeEffect.gameObject.PlaceAbove(GameObject);
			}
			_gradeEffect.Play();
		}

		public override void UnLinkEvents()
		{
			var item = Item as LocationPointItem;
			if (_mainInputListener != null)
				_mainInputListener.RemoveAllListeners();
			item.Update -= Update;
			item.OpenPointDialog -= OpenMainDialog;
			item.PointRestored -= PointRestored;
			item.OnLocationBlocked -= Block;
			item.OnPlayRestoreEffect -= PlayRestoreEffect;
			// Removing a handler that was never added is a no-op for C# events, so this runs
			// whatever the state was at link time.
			item.MoveToAndShowRestoreToolbar -= OpenRestoreToolbar;
			MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.OnUpdateZones -= Update;
			base.UnLinkEvents();
		}
	}
}
