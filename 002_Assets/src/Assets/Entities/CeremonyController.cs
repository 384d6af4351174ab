/*
 * Drives a ceremony building on the map: it builds the view, hooks touch input and item events,
 * and keeps a floating status icon (CeremonyNVT) and a restore timer toolbar in step with the
 * ceremony's state. Taps go through Interact, which chooses between opening the ceremony dialog,
 * showing a friend-mode notice, finishing a restore, or moving the camera to a restoring or boost
 * toolbar. Each Update refreshes the view and builds or swaps a field character controller for
 * every seated guest, placed at the building position plus a per-table seat offset. Moving the
 * building discards those controllers, so the next Update rebuilds them at the new spot.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
		public class CeremonyController : MovableController, Assets.Arch.Interop.IAnimation
		{
				private CeremonyView _view;
				private CeremonyNVT _NVT;
				private CeremonyTimerController _timerNVT;

				/// <summary>
				/// Name replayed by PlayActiveAnimation; StopActiveAnimation resets it to the idle
				/// name without playing it.
				/// </summary>
				private string _currentAnimationName;
				private const string _idleAnimationName = "idle";
				private const string _bumpAnimationName = "bump";

				/// <summary>
				/// Guest field controllers per table, keyed by table Id and kept in guest order, so
				/// entry i of a list belongs to table.Guests[i]; created lazily and emptied when
				/// the building starts moving.
				/// </summary>
				private Dictionary<long, List<CharacterFieldController>> _instantiatedControllers;
	
				/// <summary>
				/// Table index handed to the ceremony dialog; only table clicks on the view set it
				/// and nothing resets it, so a later plain tap reopens the dialog on the last
				/// clicked table.
				/// </summary>
				private int _tableIndexToShow;

				public CeremonyController (CeremonyItem item) : 
					base(item, MonoSingleton<Toolbox>.Instance.SceneController)
				{
						Prefab = Resources.Load<GameObject> ("Ceremony");
				}

				public override bool Instantiate ()
				{
						bool result = base.Instantiate ();
						if (result) {
								// Order matters here: _view and _mainInputListener must be fetched
								// before LinkEvents subscribes to them and before Update calls
								// UpdateView, and the status icon is made after
								// InstantiateController because CeremonyNVT reads a pivot
								// component from this GameObject and throws if it is absent.
								InstantiateController ();

								_view = GameObject.GetComponent<CeremonyView>();
				
								_mainInputListener = GameObject.GetComponent<InputListener> ();

								_enableTurnButton = false;
				
								OccupyPlace ();
								ShowNVTPoints ();
								ShowTimerNVT ();
								LinkEvents ();
								// This final Update draws the view and seats current guests at
								// once instead of waiting for the item's first Update event.
								Update ();
						}

						return result;
				}

				public override void LinkEvents ()
				{
						base.LinkEvents ();

						// Bump is always registered, while Interact is skipped in bot friend mode,
						// so a tap there only plays the bump animation.
						_mainInputListener.AddListener<PushEvent> (Bump);

						if (!MonoSingleton<Toolbox>.Instance.isBotFriendModeActive)
						{
								_mainInputListener.AddListener<PushEvent> (Interact);
						}

						CeremonyItem ceremonyItem = Item as CeremonyItem;
						MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.OnUpdateZones += ShowNVTPoints;

						// An item Update fans out in this order: refresh view and guests, refresh
						// the status icon, then possibly open the timer toolbar.
						ceremonyItem.Update += Update;
						ceremonyItem.Update += ShowNVTPoints;
						ceremonyItem.Update += ShowTimerNVT;

						ceremonyItem.BlockPlaceableController += BlockPlaceableController;
						ItemMoved += ThisThingMoved;
						_view.OnTableClicked += HandleOnTableClicked;
				}

				public override void UnLinkEvents ()
				{
						base.UnLinkEvents ();

						// RemoveAllListeners drops the Bump and Interact handlers together, along
						// with any other listener on this InputListener.
						_mainInputListener.RemoveAllListeners ();

						CeremonyItem ceremonyItem = Item as CeremonyItem;
						MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.OnUpdateZones -= ShowNVTPoints;
						ceremonyItem.Update -= Update;
						ceremonyItem.Update -= ShowNVTPoints;
						ceremonyItem.Update -= ShowTimerNVT;

						ceremonyItem.BlockPlaceableController -= BlockPlaceableController;
						ItemMoved -= ThisThingMoved;
						_view.OnTableClicked -= HandleOnTableClicked;
				}

				public override void Interact (InputEvent e)
				{
						base.Interact (e);
			
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						// Outside its unlock level the building only offers a coming-soon dialog;
						// otherwise its footprint cells, computed from shape and position, are
						// checked against opened zones, and a zone-closed popup is shown for those
						// cells when the check fails.
						if (ceremonyItem.IsAvaliableOnThisLevel)
						{
								List<Assets.Common.Vector3> gridPositions = GridUtils.CalculatePositionWithShape (ceremonyItem.CeremonyType.Shape, ceremonyItem.TryGetPosition ());
								bool isOnOpenedZone = MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone (gridPositions);

								if (isOnOpenedZone)
								{
										// Branches are tried in order: outside friend mode a
										// COMPLETE building opens the dialog, and in friend mode a
										// slot asking for help does; friend mode without such a
										// slot shows a flying notice; then RESTORING with no time
										// left finishes the restore, BUILDING opens the restoring
										// toolbar, and RESTORING with time left opens the boost
										// toolbar.
										if ((!MonoSingleton<Toolbox>.Instance.isFriendModeActive) &&
												(ceremonyItem.State == StructureState.COMPLETE || ceremonyItem.State == StructureState.COMPLETE)||
												(MonoSingleton<Toolbox>.Instance.isFriendModeActive && ceremonyItem.HasSlotsWithHelpRequested()))
										{
												// _tableIndexToShow decides which table the dialog
												// opens on.
												CeremonyDialogController dialog = CeremonyDialogController.CreateDialog((Item as CeremonyItem), this, _tableIndexToShow);
												dialog.Instantiate ();
										}
										else if (MonoSingleton<Toolbox>.Instance.isFriendModeActive && !ceremonyItem.HasSlotsWithHelpRequested())
										{
												MonoSingleton<Toolbox>.Instance.UserInterfacesManager.PopupFlyingText.Show(Localization.Get("friends_no_help_needed"), GameObject.transform.position, true);
										}
										else if (ceremonyItem.State == StructureState.RESTORING &&
												ceremonyItem.TimeToFinishRestore <= 0)
										{
												ceremonyItem.Restore ();
										}
										else if (ceremonyItem.State == StructureState.BUILDING)
										{
												MoveToAndShowRestoringToolbar ();
										}
										else if (ceremonyItem.State == StructureState.RESTORING)
										{
												MoveToAndShowBoostRipeningTimer ();
										}
								}
								else
								{
										ComingSoonFabric.InstantiateZoneClosedPopup(gridPositions);
								}
						}
						else
						{
								ComingSoonDialogController comingSoon = ComingSoonFabric.CreateDialog (ceremonyItem.CeremonyType.Name, 
										"coming_soon_ceremony", "tf_tiser_tea_ceremony",
										string.Format(Localization.Get("coming_soon_everything"), ceremonyItem.CeremonyType.LevelForAvailable));
								comingSoon.Instantiate ();
						}
				}
		
				public override void Bump (InputEvent e)
				{
						base.Bump (e);
						// Storing "bump" as the active animation means later PlayActiveAnimation
						// calls replay it until StopActiveAnimation resets to idle.
						SwitchAnimation (_bumpAnimationName);
				}

				public override void Update ()
				{
						base.Update ();
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						_view.UpdateView (ceremonyItem);
						UpdateActualCharacterControllers ();
				}

				private void UpdateActualCharacterControllers ()
				{
						if (_instantiatedControllers == null)
						{
								_instantiatedControllers = new Dictionary<long, List<CharacterFieldController>>();
						}

						CeremonyItem ceremonyItem = Item as CeremonyItem;
						// Tables with null Guests are skipped but still count in i, so a table's
						// position in Tables, not its Id, picks its seat offsets.
						if (ceremonyItem.Tables != null && ceremonyItem.Tables.Count > 0)
						{
								for (int i = 0; i < ceremonyItem.Tables.Count; i++)
								{
										CeremonyTableItem table = ceremonyItem.Tables[i];
										if (table.Guests != null)
										{
												UpdateTableCharacterControllers(table, i);
										}
								}
						}
				}

				/// <summary>
				/// Reconciles one table's guests with its cached controllers: for a known table
				/// with matching counts, each slot whose guest Id changed gets its old controller
				/// destroyed and a new one built in place; on a count mismatch it only logs a debug
				/// message and leaves the list untouched; for an unknown table it builds a
				/// controller for every guest and caches the list under table.Id.
				/// </summary>
				private void UpdateTableCharacterControllers (CeremonyTableItem table, int tableNumber)
				{
						List<CharacterFieldController> table_Controllers = null;

						if (_instantiatedControllers.TryGetValue(table.Id, out table_Controllers))
						{
								if (table.Guests.Count != table_Controllers.Count)
								{
										SystemInformationController.Debug("Not matching number in ceremony guests and controllers", false);
								}
								else
								{
										// обновить
										for (int i = 0; i < table.Guests.Count; i++)
										{
												CharacterItem item = table_Controllers[i].Item as CharacterItem;
												if (item != null)
												{
														if (table.Guests[i].Id != item.Id)
														{
																// поменяли перса
																table_Controllers[i].Destroy();
					
																Assets.Common.Vector3 addPos = null;

																CeremonyItem ceremonyItem = Item as CeremonyItem;

																// Only table numbers 0, 1 and 2 have offset lists,
																// indexed by seat: the second guest of table 2
																// stands at the building position plus
																// PositionsForCharsTable2[1].
																switch(tableNumber)
																{
																		case 0:
																				addPos = ceremonyItem.CeremonyType.PositionsForCharsTable0[i];
																				break;
																		case 1:
																				addPos = ceremonyItem.CeremonyType.PositionsForCharsTable1[i];
																				break;
																		case 2:
																				addPos = ceremonyItem.CeremonyType.PositionsForCharsTable2[i];
																				break;
																}

																table.Guests[i].Position = ceremonyItem.TryGetPosition() + addPos;
																table.Guests[i].IsCeremonyCharacter = true;
																// Writing back into index i keeps the list aligned
																// with table.Guests for the next comparison.
																table_Controllers[i] = table.Guests[i].CalculateDynamicData(false, GameObject.transform);
																table.Guests[i].ChangeCharacterBehaviour(CharacterBehaviour.CeremonyWalker);
														}
												}
										}
								}
						}
						else
						{
								List<CharacterFieldController> _controllers = new List<CharacterFieldController> ();
								for (int i = 0; i < table.Guests.Count; i++)
								{
										Assets.Common.Vector3 addPos = null;

										CeremonyItem ceremonyItem = Item as CeremonyItem;
					
										switch(tableNumber)
										{
												case 0:
														addPos = ceremonyItem.CeremonyType.PositionsForCharsTable0[i];
														break;
												case 1:
														addPos = ceremonyItem.CeremonyType.PositionsForCharsTable1[i];
														break;
												case 2:
														addPos = ceremonyItem.CeremonyType.PositionsForCharsTable2[i];
														break;
										}
					
					
										table.Guests[i].Position = ceremonyItem.TryGetPosition() + addPos;

										table.Guests[i].IsCeremonyCharacter = true;
										// Each controller is created under this building's
										// transform, and only after that is the guest switched to
										// CeremonyWalker behaviour.
										_controllers.Add(table.Guests[i].CalculateDynamicData(false, GameObject.transform));
										table.Guests[i].ChangeCharacterBehaviour(CharacterBehaviour.CeremonyWalker);
								}

								// The cache holds a copy of the local list under the table's Id.
								_instantiatedControllers.Add(table.Id, new List<CharacterFieldController>(_controllers));
						}

						foreach (KeyValuePair<long, List<CharacterFieldController>> controllerList in _instantiatedControllers)
						{
								foreach (CharacterFieldController controller in controllerList.Value)
								{
										CharacterItem charItem = controller.Item as CharacterItem;
										charItem.Position = charItem.Position;
								}
						}
				}

				/// <summary>
				/// Dims and disables the building: every InputListener in the hierarchy, inactive
				/// ones included, gets IsBlocked, and every renderer's alpha becomes 0.5 when
				/// blocked or 1 when unblocked, keeping RGB; nothing happens once the GameObject is
				/// gone.
				/// </summary>
				protected void BlockPlaceableController(bool shouldBeBlocked)
				{
						if (GameObject != null)
						{
								IsPlaceableControllerBlocked = shouldBeBlocked;

								// закрыть/открыть все хватающие клики
								var buttons = GameObject.GetComponentsInChildren<InputListener>(true);
								foreach (var btn in buttons)
								{
										btn.IsBlocked = shouldBeBlocked;
								}

								// заблочить/разблочить
								float alpha = shouldBeBlocked ? 0.5f : 1f;

								var renderers = GameObject.GetComponentsInChildren<Renderer>(true);
								foreach (var renderer in renderers)
								{
										// SpriteRenderers carry their own tint; other renderers
										// are tinted through renderer.material, which in Unity
										// gives that renderer its own material instance, so the
										// shared material keeps its colour.
										if (renderer is SpriteRenderer)
										{
												SpriteRenderer curRenderer = renderer as SpriteRenderer;
												curRenderer.color = new Color(curRenderer.color.r, curRenderer.color.g, curRenderer.color.b, alpha);
										}
										else
										{
												Color oldColor = renderer.material.color;

												renderer.material.color = new Color(oldColor.r, oldColor.g, oldColor.b, alpha);
										}
								}
						}
				}

				/// <summary>
				/// Closes any open toolbar, pans the camera to the building and runs Interact in
				/// the camera-move callback.
				/// </summary>
				public void MoveToAndInteract (InputEvent obj = null)
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;

						MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar ();
						CameraUtils.MoveToObject (GameObject, UnityEngine.Vector3.zero, () => 
						{
								Interact (null);
						});
				}

				private void MoveToAndShowBoostRipeningTimer ()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						// The check stops a repeated tap from reopening the boost toolbar already
						// shown for this controller; otherwise the current toolbar closes and the
						// boost toolbar is built in the camera-move callback.
						if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow (
								typeof(CeremonyBoostRecoverController), this))
						{
								MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar ();
								CameraUtils.MoveToObject (GameObject, UnityEngine.Vector3.zero, () => 
								{
										CeremonyBoostRecoverController boostController = CeremonyBoostRecoverController.CreateToolbar(ceremonyItem, this);
										boostController.Instantiate ();
								});
						}
				}

				public void ShowNVTPoints()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;

						// The icon is rebuilt when it was never made or its GameObject was
						// destroyed (Unity compares destroyed objects equal to null); otherwise
						// ShowNVT(true) re-activates it and CeremonyNVT.Update picks its sprite,
						// which can hide it again when the state has no icon.
						if ((_NVT != null && _NVT.GameObject == null) || _NVT == null)
						{
								_NVT = new CeremonyNVT(Item as CeremonyItem, this);
								_NVT.Instantiate();
						}
						else if (_NVT != null)
						{
								ShowNVT(true);
								_NVT.Update();
						}
				}

				/// <summary>
				/// Icon and timer toolbar are shown exclusively: with TimeToFinishRestore of 30 the
				/// timer shows and the icon hides, at 0 the reverse; passing false hides both.
				/// </summary>
				public void ShowNVT(bool isVisible)
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						bool showTimer = ceremonyItem.TimeToFinishRestore > 0;
						if (_NVT != null && _NVT.GameObject != null)
						{
								_NVT.GameObject.SetActive(isVisible && !showTimer);
						}

						if (_timerNVT != null && _timerNVT.GameObject != null)
						{
								_timerNVT.GameObject.SetActive(isVisible && showTimer);
						}
				}

				/// <summary>
				/// While RESTORING and no timer toolbar is open for this controller, closes the
				/// current toolbar and creates a fresh timer, replacing the _timerNVT reference;
				/// other states leave any existing timer as is.
				/// </summary>
				public void ShowTimerNVT()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						if (ceremonyItem.State == StructureState.RESTORING &&
								MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(CeremonyTimerController), this))
						{
								MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar ();
								_timerNVT = new CeremonyTimerController(ceremonyItem, this);
								_timerNVT.Instantiate();
						}
				}

				private void MoveToAndShowRestoringToolbar ()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						// Same guard as the boost toolbar: the restoring toolbar opens only if it
						// is not already open for this controller, after the camera reaches the
						// building.
						if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow (typeof(CeremonyRecoveryController), this))
						{
								MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar ();
								CameraUtils.MoveToObject (GameObject, UnityEngine.Vector3.zero, () => 
								{
										CeremonyRecoveryController controller = CeremonyRecoveryController.CreateToolbar (ceremonyItem, this);
										controller.Instantiate ();
								});
						}
				}

				public void SwitchAnimation (string animationName)
				{
						_currentAnimationName = animationName;
						PlayActiveAnimation ();
				}

				public void PlayActiveAnimation ()
				{
						if (_view != null)
						{
								_view.PlayAnimation (_currentAnimationName);
						}
				}

				/// <summary>
				/// Stops all view animations and stores the idle name without playing it.
				/// </summary>
				public void StopActiveAnimation ()
				{
						if (_view != null)
						{
								_view.StopAnimations ();
						}

						_currentAnimationName = _idleAnimationName;
				}

				public override void StartMovingObject (InputEvent e)
				{
						base.StartMovingObject (e);
		
						// Удалить контроллеры посетителей
						if (_instantiatedControllers != null)
						{
								foreach (KeyValuePair<long, List<CharacterFieldController>> controllerList in _instantiatedControllers)
								{
										foreach (CharacterFieldController controller in controllerList.Value)
										{
												CharacterItem charItem = controller.Item as CharacterItem;
												charItem.RemoveFieldController ();
										}
								}
 
								_instantiatedControllers.Clear ();
						}
				}

				private void ThisThingMoved ()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;
						// The move is confirmed on the item with the last saved position before
						// Update reseats the guests.
						ceremonyItem.CeremonyConfirmMove (_lastSavedPosition);
						Update ();
				}

				public override void Destroy (Item item = null)
				{
						// The view is cleared before base destruction, while its GameObject still
						// exists.
						if (_view != null)
						{
								_view.ClearView();
						}

						base.Destroy (item);
				}

				private void HandleOnTableClicked(int tableIndex)
				{
						// Stores the clicked table, then runs the normal tap flow; the dialog
						// opens on that table only if Interact reaches the dialog branch.
						_tableIndexToShow = tableIndex;
						Interact (null);
				}
		}
}
