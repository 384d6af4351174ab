/*
 * Floating map icon for a ceremony building, parented under the UI's NVT container and positioned
 * from a pivot component on the building. Update chooses a sprite for the locked, building and
 * restore-ready states and hides the icon in any other state; CeremonyController.ShowNVT
 * re-activates it. A click plays a sound, runs the building's Interact and asks the item to
 * update.
 */
using System;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
		public class CeremonyNVT : NotVanishingToolbarController
		{
				private WindowToControllerPivotPoint _windowPivotScript;
				private UISprite _nvtSprite;
				private UIButton _nvtButton;

				public CeremonyNVT (CeremonyItem item, Arch.Mvc.Controller parent) : 
					base(item, parent)
				{
						Prefab = Resources.Load<GameObject> ("LocationPointCommonNVT");
				}

				public override UnityEngine.Vector3 GetPivotPosition ()
				{
						if (_windowPivotScript == null)
						{
								// Falls back to the icon's own position until
								// InstantiateController has found the building's pivot.
								return GameObject.transform.position;
						}

						return _windowPivotScript.PivotPoint.position;
				}

				public override void LinkEvents ()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;

						_nvtSprite = GameObject.GetComponent<UISprite> ();
						_nvtButton = GameObject.GetComponent<UIButton> ();
						if (_nvtButton != null)
						{
								// Clicks are wired only when the prefab carries a UIButton.
								_nvtButton.onClick.Add (new EventDelegate (delegate
								{
										MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");

										(Parent as CeremonyController).Interact (null);
										ceremonyItem.MakeUpdate();
								}));

						}

						// Both subscriptions are made before base.LinkEvents runs; the Update
						// subscription refreshes the sprite whenever the item changes.
						ceremonyItem.BlockPlaceableController += Block;
						ceremonyItem.Update += Update;

						base.LinkEvents ();
				}

				public override void InstantiateController ()
				{
						GameObject = NGUITools.AddChild (MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
						// The building's GameObject must carry WindowToControllerPivotPoint, or
						// instantiation throws.
						_windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint> ();
						if (_windowPivotScript == null)
						{
								throw new Exception ("Pivot script lost!");
						}

						RecalculateNVTPosition ();
				}

				public override void Update ()
				{
						CeremonyItem ceremonyItem = Item as CeremonyItem;
			
						string newSpriteName = string.Empty;
						// The locked sprite takes priority over any state when the level is too
						// low or the building is not on an opened zone.
						if (!ceremonyItem.IsAvaliableOnThisLevel || 
								!MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(ceremonyItem.CeremonyType.Shape, ceremonyItem.TryGetPosition())))
						{
								// здание недоступно на этом уровне
								newSpriteName = "NVTLocked";
								
								_nvtSprite.spriteName = newSpriteName;
								_nvtButton.normalSprite = newSpriteName;
						}
						else if (ceremonyItem.State == StructureState.BUILDING)
						{
								newSpriteName = "NVTLocationRestore";
								
								_nvtSprite.spriteName = newSpriteName;
								_nvtButton.normalSprite = newSpriteName;
						}
						else if (ceremonyItem.State == StructureState.RESTORING &&
										ceremonyItem.TimeToFinishRestore <= 0)
						{
								newSpriteName = "NVTAllCorrect";
								
								_nvtSprite.spriteName = newSpriteName;
								_nvtButton.normalSprite = newSpriteName;
						}
						else
						{
								// Any other state hides the icon; nothing in this class
								// re-activates it.
								GameObject.SetActive (false);
							return;
						}
				}

				public override bool Instantiate ()
				{
						bool result = base.Instantiate ();
						if (result)
						{
								Update();
						}

						return result;
				}
		}
}
