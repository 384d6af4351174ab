/*
 * Drives the scene view of a tree or bush plant. The constructor loads the plant prefab and its
 * effect prefabs. Instantiate creates the view and subscribes to the PlantItem's events and to the
 * InputListeners on the prefab. The prefab's TreeBushViewStates component holds one view per plant
 * state, and each of those holds growing-substate views that carry fruit colliders, an Animator
 * and an InputListener. ChangeState and ChangeGrowingSubstate keep only the views matching the
 * item's CurrentState and GrowingSubstate active. A tap opens one of three toolbars, chosen by
 * friend mode, harvest state and death, after the camera moves to the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Type = System.Type;

namespace Assets.Entities
{
	/// <summary>
	/// Controller that belongs to one PlantItem and whose view is the plant prefab. It also serves
	/// as the animation target through SwitchAnimation, PlayActiveAnimation and
	/// StopActiveAnimation.
	/// </summary>
	public class TreeBushController : MovableController, IAnimation
	{
		/// <summary>
		/// Hash of the clip name last passed to SwitchAnimation. PlayActiveAnimation replays it on
		/// whichever substate Animator is current.
		/// </summary>
		private int _animationHash;
		/// <summary>
		/// Every InputListener found under the view when LinkEvents ran; each one gets the bump and
		/// toolbar handlers.
		/// </summary>
		private InputListener[] _inputListeners;

		private GameObject _prefabDieEffect;
		private GameObject _prefabCutEffect;
		/// <summary>
		/// Spawned effect instances are kept so that a repeated DieEffect or CutEffect call
		/// destroys the previous instance before creating a new one.
		/// </summary>
		private GameObject _spawnedDieEffect;
		private GameObject _spawnedCutEffect;

		private GameObject _prefabReadyToCollect;
		/// <summary>
		/// Ready-to-collect marker, recreated whenever substate 2 is shown and destroyed for any
		/// other substate.
		/// </summary>
		private GameObject _effectReadyState;

		private GameObject _signPrefab;
		/// <summary>
		/// Help sign shown above the tree while the item has called for help; DestroySign removes
		/// it and sets it back to null.
		/// </summary>
		private GameObject _sign;

		private InputListener _lastGrowingSubstateListener;
		/// <summary>
		/// Maps each movement input event type to the handlers that ReassignListeners moves from
		/// the old main listener onto the listener of the newly active substate view.
		/// </summary>
		private Dictionary<Type, List<Action<InputEvent>>> _functionsToReassign;

		public TreeBushController(PlantItem item, Controller parent) : base(item, parent)
		{
			// The scene prefab is named by the plant type, while the effect, marker and sign
			// prefabs use fixed asset names.
			Prefab = AssetBundleLoader.GetAsset<GameObject>(item.PlantType.PrefabForSceneName);

			_prefabDieEffect = AssetBundleLoader.GetAsset<GameObject>("TreeBushDieEffect");
			_prefabCutEffect = AssetBundleLoader.GetAsset<GameObject>("TreeBushCutEffect");

			_prefabReadyToCollect = AssetBundleLoader.GetAsset<GameObject>("Plant_ReadyToCollect");
			_signPrefab = AssetBundleLoader.GetAsset<GameObject>("TreeBushSign");
			
		}

		/// <summary>
		/// Colliders of the fruits in the active substate view, looked up by CurrentState and then
		/// GrowingSubstate. Returns null while the item is not ready for collecting, and throws if
		/// the prefab lacks TreeBushViewStates. CollectCurrentFruit relies on list positions here
		/// to number fruits.
		/// </summary>
		public List<Collider2D> FruitsOfCurrentSubstate
		{
			get
			{
				PlantItem plantItem = Item as PlantItem;
				if (plantItem.IsReadyForCollecting)
				{
					TreeBushViewStates viewState = GameObject.GetComponent<TreeBushViewStates>();
					if (viewState != null)
					{
						return viewState.ViewStates[plantItem.CurrentState].ViewGrowingSubstates[plantItem.GrowingSubstate].FruitsColliders;
					}
					throw new Exception("TreeBushViewStates wasn't found on prefab!");
				}
				return null;
			}
		}

		/// <summary>
		/// Unsubscribes every handler that LinkEvents attached by method group, so the item and the
		/// buy and move events stop reaching this controller before its view is destroyed.
		/// </summary>
		public override void Destroy(Arch.Mvc.Item item = null)
		{
			PlantItem plantItem = (PlantItem) Item;
			plantItem.SubstateChanged -= Update;
			plantItem.AddColliderListener -= AddColliderListener;
			plantItem.CollectCurrentFruit -= CollectCurrentFruit;
			plantItem.ToldThanksYouToFriend -= DestroySign;
			plantItem.Cut -= CutTree;
			plantItem.BlockController -= BlockPlaceableController;

			OnItemToBeBought -= ThisThingBuyed;
			
			ItemMoved -= ThisThingMoved;

			// GameObject is null when Instantiate never created a view.
			if (GameObject != null)
			{
				UnityEngine.Object.Destroy(GameObject);
			}

			base.Destroy(item);
		}

		/// <summary>
		/// When adding is true, attaches the callback to the InputListener on each fruit collider
		/// of the current substate; otherwise it removes the collider listener from each one. Every
		/// fruit collider therefore needs an InputListener.
		/// </summary>
		private void AddColliderListener(bool adding, Action<Collider2D> listner)
		{
			foreach (var fruitsOfCurrentSubstate in FruitsOfCurrentSubstate)
			{
				if (adding)
				{
					fruitsOfCurrentSubstate.GetComponent<InputListener>().AddColliderListener(listner);
				}
				else
				{
					fruitsOfCurrentSubstate.GetComponent<InputListener>().RemoveColliderListener();
				}
			}
		}

		public override void InstantiateController()
		{
			base.InstantiateController();
		}

		public override bool Instantiate()
		{
			// The steps below all need the view that base.Instantiate creates, so they run only
			// when it succeeded.
			bool result = base.Instantiate();
			if (result)
			{
				InstantiateController();
				OccupyPlace();
				// LinkEvents must run before the reassignment table exists and before UpdateState,
				// because it sets the initial main listener that ChangeGrowingSubstate compares
				// against.
				LinkEvents();
				_functionsToReassign = new Dictionary<Type, List<Action<InputEvent>>>()
				{
					{typeof(SmallPushEvent), new List<Action<InputEvent>>{StartMovableArrow}},
					{typeof(LongPushEvent), new List<Action<InputEvent>>{StartMovingObject}},
					{typeof(PositionChangingEvent), new List<Action<InputEvent>>{MoveObject}},
					{typeof(EndPushEvent), new List<Action<InputEvent>>{FinishMovingObject}},
				};
				// Passing false shows the current state without the die effect, so a tree that is
				// already dead when loaded does not play it.
				UpdateState(false);
			}
			return result;
		}

		public override void LinkEvents()
		{
			PlantItem plantItem = (PlantItem) Item;
			// Without includeInactive, GetComponentsInChildren returns only listeners on objects
			// active at this moment. That means listeners in the state views that are active right
			// after instantiation.
			_inputListeners = GameObject.GetComponentsInChildren<InputListener>();
			foreach (var inputListener in _inputListeners)
			{
				// Bumping event
				inputListener.AddListener<PushEvent>(BumpIt);

				// Tap event for toolbars
				inputListener.AddListener<PushEvent>(ShowToolbar);
			}

			// Some plant stats changed
			plantItem.SubstateChanged += Update;
			// The lambda calls UpdateState with its default, so a later change into the dead state
			// plays the die effect.
			plantItem.StateChanged += () => { UpdateState(); };
			plantItem.AddColliderListener += AddColliderListener;
			plantItem.CollectCurrentFruit += CollectCurrentFruit;
			plantItem.ToldThanksYouToFriend += DestroySign;
			plantItem.Cut += CutTree;
			plantItem.BlockController += BlockPlaceableController;

			OnItemToBeBought += ThisThingBuyed;
			
			ItemMoved += ThisThingMoved;

			// Starts the main listener on the current substate view; ChangeGrowingSubstate
			// replaces it whenever another substate becomes active.
			_mainInputListener = GetActiveStateListener();

			base.LinkEvents();
		}

		/// <summary>
		/// Outside friend mode, the cases are checked in this order. First, an unconfirmed restore
		/// by a friend during harvest sends thanks. Next, the harvest state opens the collect
		/// toolbar when the fruit is ready, or the timer toolbar when it is not. Last, a dead tree
		/// in a state other than 0 shows the restore options. In friend mode, only a dead tree
		/// reacts.
		/// </summary>
		private void ShowToolbar(InputEvent obj)
		{
			PlantItem plantItem = (PlantItem)Item;
			
			if (!MonoSingleton<Toolbox>.Instance.isFriendModeActive)
			{
				if (!plantItem.WasRestoringConfirmed && plantItem.IsInProducingHarvestState && plantItem.PlayerWhoRestoredPlant != null)
				{
					plantItem.SayThanksToFriends();
				}
				else if (plantItem.IsInProducingHarvestState)
				{
					if (plantItem.IsReadyForCollecting)
					{
						MoveToAndShowCollectHarvestToolbar();
					}
					else
					{
						MoveToAndShowRipeningTimer();
					}
				}
				else if (plantItem.CurrentState != 0)
				{
					if (plantItem.IsTreeDead)
					{
						RestoreDeadTree();
					}
				}
			}
			else if (plantItem.IsTreeDead)
			{
				RestoreDeadTree();
			}
		}

		/// <summary>
		/// The avatar callback is removed before the sign is destroyed, so the friend's updates no
		/// longer call UpdateSingAvatar, which reads _sign.
		/// </summary>
		private void DestroySign()
		{
			PlantItem plantItem = Item as PlantItem;
			if (plantItem.PlayerWhoRestoredPlant != null)
			{
				plantItem.PlayerWhoRestoredPlant.OnUpdate.Remove(UpdateSingAvatar);
			}
			if (_sign != null)
			{
				UnityEngine.Object.Destroy(_sign);
			}
			_sign = null;
		}

		/// <summary>
		/// In friend mode the tree is restored directly; on the player's own farm the cut or
		/// call-for-help toolbar opens instead.
		/// </summary>
		private void RestoreDeadTree()
		{
			PlantItem plantItem = (PlantItem) Item;
			if (plantItem.IsTreeDead)
			{
				if (MonoSingleton<Toolbox>.Instance.isFriendModeActive)
				{
					plantItem.RestoreFriendTree();
				}
				else
				{
					ShowRestoreOrCutTreeToolbar();
				}
			}
		}

		private void ShowRestoreOrCutTreeToolbar()
		{
			// The toolbar opens only when ToolbarNotOpenedNow returns true for this toolbar type
			// and controller. Any other open toolbar is closed first.
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof (TreeBushCutOrCallHelpController), this))
			{
				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();

				CameraUtils.MoveToObject(GameObject, UnityEngine.Vector3.zero, () =>
				{
					PlantItem plantItem = Item as PlantItem;
					// Deadness is checked again because this callback runs only after the camera
					// has reached the tree, and the item may have changed by then.
					if (plantItem.IsTreeDead)
					{
						TreeBushCutOrCallHelpController toolbar = TreeBushCutOrCallHelpController.CreateToolbar(plantItem, this);
						toolbar.Instantiate();
					}
				});
			}
		}

		private void CollectCurrentFruit(Collider2D fruit)
		{
			if (fruit != null)
			{
				// The index is taken while the fruit is still in the current substate's collider
				// list; Collect receives this 0-based position.
				int fruitNumber = FruitsOfCurrentSubstate.IndexOf(fruit);
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Secateurs");
				PlantItem plantItem = (PlantItem)Item;

				// Each resource the current gatherable produces drops at the fruit's position.
				for (int i = 0; i < plantItem.CurrentGatherable.ProducingResources.Count; i++)
				{
					Requirement req = plantItem.CurrentGatherable.ProducingResources[i];
					MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(req, fruit.transform.position, true);
				}

				plantItem.Collect(fruitNumber);

				// Hides the collected fruit right away; ChangeGrowingSubstate sets fruit
				// visibility again from NotCollectedFruitNumbers.
				fruit.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Runs on SubstateChanged. Substate 2 is treated here, in ChangeGrowingSubstate and in
		/// FinishMovingObject as the ripe substate; in drag-collecting mode the item is prepared
		/// for collecting as soon as it gets there.
		/// </summary>
		public override void Update()
		{
			PlantItem plantItem = (PlantItem)Item;
			ChangeGrowingSubstate(plantItem.GrowingSubstate);
			if (plantItem.GrowingSubstate == 2)
			{
				if (MonoSingleton<Toolbox>.Instance.DynamicData.DragCollectingModeActive)
				{
					plantItem.PrepareToCollecting(true);
				}
			}
		}

		private void UpdateState(bool showDieEffect=true)
		{
			PlantItem plantItem = (PlantItem) Item;
			if (plantItem.IsTreeDead && showDieEffect)
			{
				DieEffect();
			}
			ChangeState(plantItem.CurrentState);
		}

		private void MoveToAndShowRipeningTimer()
		{
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TreeBushRipeningAndBoostController), this))
			{
				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();

				CameraUtils.MoveToObject(GameObject, UnityEngine.Vector3.zero, () =>
				{
					PlantItem plantItem = Item as PlantItem;
					// The timer toolbar appears unless the fruit became ready while the camera was
					// moving; state 0 always gets it.
					if (!plantItem.IsReadyForCollecting || plantItem.CurrentState == 0)
					{
						TreeBushRipeningAndBoostController toolbar =
							TreeBushRipeningAndBoostController.CreateToolbar(plantItem, this);
						toolbar.Instantiate();
					}
				});
			}
		}

		private void MoveToAndShowCollectHarvestToolbar()
		{
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(TreeBushCollectHarvestController), this))
			{
				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();

				CameraUtils.MoveToObject(GameObject, UnityEngine.Vector3.zero, () =>
				{
					PlantItem plantItem = (PlantItem)Item;
					if (plantItem.IsReadyForCollecting)
					{
						TreeBushCollectHarvestController toolbar = TreeBushCollectHarvestController.CreateToolbar(plantItem, this);
						toolbar.Instantiate();
					}
				});
			}
		}

		private void BumpIt(InputEvent e)
		{
			PlantItem plantItem = Item as PlantItem;
			PlayBumpPlant(plantItem.PlantType.ActualType);
			// The bump sound always plays; the bump animation is skipped only for a dead tree in
			// substate 0.
			if (!plantItem.IsTreeDead || plantItem.GrowingSubstate != 0)
			{
				SwitchAnimation("bump");
			}
		}

		public void PlayBumpPlant(PlantSubtype treeType)
		{
			if (treeType == PlantSubtype.BUSH_PLANT)
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Tree_Bump");
			}
			else
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Bush_Bump");
			}
			
		}

		/// <summary>
		/// Activates ViewStates[stateIndex] and deactivates every other state view; an index
		/// outside the list leaves all of them inactive. The substate view and the help sign are
		/// then refreshed.
		/// </summary>
		public void ChangeState(int stateIndex)
		{
			if (GameObject != null)
			{
				TreeBushViewStates viewState = GameObject.GetComponent<TreeBushViewStates>();

				if (viewState != null)
				{
					for (int i = 0; i < viewState.ViewStates.Count; i++)
					{
						bool isNeededState = (i == stateIndex);
						viewState.ViewStates[i].gameObject.SetActive(isNeededState);
						}
					PlantItem item = Item as PlantItem;
					ChangeGrowingSubstate(item.GrowingSubstate);

					if (item.CalledForHelp)
					{
						// Clearing the previous sign first stops repeated state changes from
						// stacking signs or avatar callbacks.
						DestroySign();
						_sign = (GameObject.Instantiate(_signPrefab, GameObject.transform.position, Quaternion.identity));
						// Parenting the sign to the tree makes it follow the tree and get
						// destroyed along with it.
						_sign.transform.parent = GameObject.transform;
						_sign.PlaceAbove(GameObject);

						TreeBushSign signView = _sign.GetComponent<TreeBushSign>();
						if (signView != null)
						{
							// The friend section of the sign is shown only when the player who
							// restored the plant is known.
							signView.FriendDataObject.SetActive(item.PlayerWhoRestoredPlant != null);

							if (item.PlayerWhoRestoredPlant != null)
							{
								item.PlayerWhoRestoredPlant.OnUpdate.Add(UpdateSingAvatar);
								UpdateSingAvatar();

								// In friend mode the sign is not tappable; on the player's own
								// farm, tapping it thanks the friend.
								if (!MonoSingleton<Toolbox>.Instance.isFriendModeActive)
								{
									InputListener listener = _sign.GetComponent<InputListener>();
									listener.AddListener<PushEvent>((e) => { item.SayThanksToFriends(); });
								}
							}
						}
						else
						{
							SystemInformationController.Debug("Sign view script not found");
						}
					}
				}
				else
				{
					SystemInformationController.Debug("TreeBushViewStates script wasn't found on prefab!");
				}
			}
		}

		/// <summary>
		/// Copies the restoring player's avatar texture into the sign's material. It is registered
		/// only while a sign exists and is removed in DestroySign.
		/// </summary>
		private void UpdateSingAvatar()
		{
			var signView = _sign.GetComponent<TreeBushSign>();
			PlantItem item = Item as PlantItem;
			signView.FriendAvatar.material.mainTexture = item.PlayerWhoRestoredPlant.Avatar;
		}

		/// <summary>
		/// The marker effect follows item.GrowingSubstate, while view activation follows
		/// stateIndex. Callers pass the item's substate, so the two agree.
		/// </summary>
		public void ChangeGrowingSubstate(int stateIndex)
		{
			if (GameObject != null)
			{
				PlantItem item = (PlantItem) Item;

				if (item.GrowingSubstate == 2)
				{
					if (_effectReadyState != null)
					{
						GameObject.Destroy(_effectReadyState);
					}
					// The marker is placed slightly toward the camera (local z -0.1) and drawn 3
					// sorting orders above the first tree renderer found; for example, a tree at
					// order 10 puts the marker at 13.
					_effectReadyState = GameObject.Instantiate(_prefabReadyToCollect);
					_effectReadyState.transform.parent = GameObject.transform;
					_effectReadyState.transform.localPosition = new UnityEngine.Vector3(0, 0, -0.1f);
					var tree = GameObject.GetComponentInChildren<Renderer>();
					var ready = _effectReadyState.GetComponentsInChildren<Renderer>();
					for (int i = 0; i < ready.Length; i++)
					{
						ready[i].sortingOrder = tree.sortingOrder + 3;
					}
				}
				else
				{
					if (_effectReadyState != null)
					{
						GameObject.Destroy(_effectReadyState);
					}
				}

				TreeBushViewStates viewState = GameObject.GetComponent<TreeBushViewStates>();

				if (viewState != null)
				{
					
					// Substate views belonging to the item's current state.
					List<TreeBushCollectableFruits> states = viewState.ViewStates[item.CurrentState].ViewGrowingSubstates;

					InputListener neededStateListener = null;

					for (int i = 0; i < states.Count; i++)
					{
						bool isNeededState = (i == stateIndex);
						states[i].gameObject.SetActive(isNeededState);
						if (isNeededState)
						{
							neededStateListener = states[i].gameObject.GetComponent<InputListener>();
							// Only the listener of the view being activated gets FinishRemoving
							// and becomes the candidate main listener.
							neededStateListener.FinishRemoving();
						}


						for (int j = 0; j < states[i].FruitsColliders.Count; j++)
						{
							// Fruit collider j is shown when NotCollectedFruitNumbers holds an
							// entry with Number j+1. For example, entries 1 and 3 show colliders 0
							// and 2 and hide the rest. This runs for every substate view, not only
							// the active one.
							states[i].FruitsColliders[j].gameObject.SetActive(item.NotCollectedFruitNumbers.Find(e => e.Number==(j+1)) != null);
						}
					}

					// Handlers move only when the active listener actually changes. If stateIndex
					// is past the substate count, no listener is found and the old main listener
					// stays.
					if(_mainInputListener != null && neededStateListener != null && _mainInputListener != neededStateListener)
					{
						ReassignListeners(_mainInputListener, neededStateListener, _functionsToReassign);						
					}

					if (neededStateListener != null)
					{
						_mainInputListener = neededStateListener;
					}
					// The renderer list is rebuilt because GetComponentsInChildren skips inactive
					// objects, and the set of active views has just changed.
					_allRenderers =GameObject.GetComponentsInChildren<Renderer>().ToList();

					// The sorting layer is set again from the item's position, so the newly
					// activated renderers sort correctly.
					MonoSingleton<Toolbox>.Instance.SceneController.SetSortingLayerAtPosition(GameObject, item.Position);

				}
				else
				{
					SystemInformationController.Debug("TreeBushViewStates script wasn't found on prefab!");
				}
			}
		}

		/// <summary>
		/// Stops the current substate Animator, stores the new clip hash and plays it. The current
		/// substate view must have an Animator.
		/// </summary>
		public void SwitchAnimation(string animationName)
		{
			Animator animator = GetAnimatorOfCurrentState();

			animator.StopPlayback();
			_animationHash = Animator.StringToHash(animationName);
			// Since we switched aniamtion clip we should start playing again
			PlayActiveAnimation();
		}

		public void PlayActiveAnimation()
		{
			Animator animator = GetAnimatorOfCurrentState();

			if (animator != null)
			{
				animator.Play(_animationHash);
			}
		}

		/// <summary>
		/// Stopping means switching to the "Mainline" clip, not halting the Animator.
		/// </summary>
		public void StopActiveAnimation()
		{
			SwitchAnimation("Mainline");
		}

		/// <summary>
		/// Returns the Animator on the view indexed by CurrentState and then GrowingSubstate, or
		/// null when there is no view or no TreeBushViewStates.
		/// </summary>
		private Animator GetAnimatorOfCurrentState()
		{
			Animator animator = null;
			if (GameObject != null)
			{
				PlantItem plantItem = (PlantItem) Item;
				TreeBushViewStates viewState = GameObject.GetComponent<TreeBushViewStates>();

				if (viewState != null)
				{
					TreeBushCollectableFruits state = viewState.ViewStates[plantItem.CurrentState].ViewGrowingSubstates[plantItem.GrowingSubstate];
					animator = state.GetComponent<Animator>();

				}
			}
			return animator;
		}

		/// <summary>
		/// Same lookup as the animator, returning the substate view's InputListener; it expects
		/// GameObject to exist.
		/// </summary>
		private InputListener GetActiveStateListener()
		{
			InputListener result = null;
			PlantItem plantItem = (PlantItem) Item;
			TreeBushViewStates viewState = GameObject.GetComponent<TreeBushViewStates>();
			if (viewState != null)
			{
				result = viewState.ViewStates[plantItem.CurrentState].ViewGrowingSubstates[plantItem.GrowingSubstate].GetComponent<InputListener>();
			}
			return result;
		}

		/// <summary>
		/// The die effect is parented to the current substate's Animator object, offset by 0.5 on x
		/// and y, so it moves with that view.
		/// </summary>
		private void DieEffect()
		{
			if (_spawnedDieEffect != null)
			{
				UnityEngine.Object.Destroy(_spawnedDieEffect);
			}
			var animator = GetAnimatorOfCurrentState();
			_spawnedDieEffect = UnityEngine.Object.Instantiate(_prefabDieEffect);

			_spawnedDieEffect.transform.parent = animator.transform;
			_spawnedDieEffect.transform.localPosition = new UnityEngine.Vector3(0.5f, 0.5f, 0);
			_spawnedDieEffect.PlaceAbove(GameObject);
		}

		/// <summary>
		/// The cut effect is positioned in world space and not parented to the tree. That lets it
		/// outlive the tree view that CutTree destroys just before.
		/// </summary>
		private void CutEffect()
		{
			if (_spawnedCutEffect != null)
			{
				UnityEngine.Object.Destroy(_spawnedCutEffect);
			}
			var animator = GetAnimatorOfCurrentState();
			_spawnedCutEffect = UnityEngine.Object.Instantiate(_prefabCutEffect);

			_spawnedCutEffect.transform.position = animator.transform.position;
			_spawnedCutEffect.PlaceAbove(GameObject);
		}

		private void CutTree()
		{
			PlantItem plantItem = (PlantItem) Item;
			
			// Every cutting reward drops at the tree's position, which is read before the view is
			// destroyed.
			for (int i = 0; i < plantItem.PlantType.RewardsForCutting.Count; i++)
			{
				Requirement req = plantItem.PlantType.RewardsForCutting[i];

				MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(req, GameObject.transform.position, true);
			}

			DeoccupyPlace();
			Destroy();
			CutEffect();
		}

		/// <summary>
		/// Sends the buy request with the last saved position and rotation, then calls
		/// MakeBlockPlaceableController(true); ThisThingMoved does the same for a move.
		/// </summary>
		private void ThisThingBuyed()
		{
			PlantItem plantItem = (PlantItem) Item;
			plantItem.BuyingServerQuery(_lastSavedPosition, IsRotated);
			plantItem.MakeBlockPlaceableController(true);
		}

		private void ThisThingMoved()
		{
			PlantItem plantItem = (PlantItem)Item;
			plantItem.FinishMovingServerQuery(_lastSavedPosition, IsRotated);
			plantItem.MakeBlockPlaceableController(true);
		}

		public override void FinishMovingObject(Arch.Events.Event e)
		{
			PlantItem plantItem = Item as PlantItem;
			// The old position is read before the base call, so the pre-move position is the one
			// taken out of OSPSystem.
			var oldPosition = _oldPosition;
			base.FinishMovingObject(e);

			// Only ripe plants (substate 2) are tracked in OSPSystem, so only they need their
			// tracked position moved.
			if (plantItem.GrowingSubstate == 2)
			{
				MonoSingleton<Toolbox>.Instance.OSPSystem.RemovePosition(oldPosition);
				MonoSingleton<Toolbox>.Instance.OSPSystem.AddPosition(plantItem.Position);
			}
		}
	}
}
