/*
 * Scene controller for a roadside shop building: it loads the shop prefab, occupies its grid place
 * and wires input, zone and shop events. A tap plays a bump animation and opens the shop dialog, a
 * closed-zone popup or a coming-soon dialog depending on level and zone; a long press only bumps.
 * Shop events refresh the on-screen pointer position and drop purchase rewards at the building,
 * and UnLinkEvents removes the same subscriptions.
 */
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
	public class RoadsideShopController : PlaceableController, IAnimation
	{
		private InputListener _inputListener;

		private int _animationHash;
		private Animator _animator;
		private RoadsideShopNVT _shopNVT;
		private const string MainBuilding = "idle";
		private const string BumpBuilding = "bump";

		public RoadsideShopController(RoadsideShopItem item, Controller parent) : base(item, parent)
		{
			// Prefab stays null if no resource has this name; InstantiateController then skips
			// building the view.
			Prefab = Resources.Load<GameObject>(item.RoadsideShopType.PrefabForSceneName);
		}

		public override bool Instantiate()
		{
			var res = base.Instantiate();
			if (res)
			{
				InstantiateController();
				OccupyPlace();
				LinkEvents();
				UpdateOSP();
			}
			return res;
		}

		public override void InstantiateController()
		{
			if (Prefab != null)
			{
				base.InstantiateController();
			}
		}

		public void ShowNVTPoints()
		{
			// A new hint object is built when none exists or its GameObject is gone; otherwise the
			// existing one is activated, since true is passed to SetActive, and then updated.
			if ((_shopNVT != null && _shopNVT.GameObject == null) || _shopNVT == null)
			{
				_shopNVT = new RoadsideShopNVT(Item as RoadsideShopItem, this);
				_shopNVT.Instantiate();
			}
			else
			{
				HideNVTPoint(true);
				_shopNVT.Update();
			}
		}

		public void HideNVTPoint(bool isHided)
		{
			if (_shopNVT != null && _shopNVT.GameObject != null)
			{
				_shopNVT.GameObject.SetActive(isHided);
			}
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			_inputListener = GameObject.GetComponent<InputListener>();
			if (_inputListener != null)
			{
				// A push both bumps and interacts, while a long push only bumps.
				_inputListener.AddListener<PushEvent>(BumpIt);
				_inputListener.AddListener<PushEvent>(Interact);
				_inputListener.AddListener<LongPushEvent>(BumpIt);
			}

			Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones += ShowNVTPoints;
			var roadShop = Item as RoadsideShopItem;
			roadShop.CellHasBeenBought += SomethingBoughtBySomebody;
			roadShop.DropRequirements += DropRequirements;
		}

		public void BumpIt(InputEvent e)
		{
			SwitchAnimation(BumpBuilding);
		}

		public void SwitchAnimation(string animationName)
		{
			// The animator is fetched again on each switch, and the idle trigger is set before the
			// new state plays.
			_animator = GameObject.GetComponentInChildren<Animator>();
			StopActiveAnimation();
			_animationHash = Animator.StringToHash(animationName);
			PlayActiveAnimation();
		}

		public void PlayActiveAnimation()
		{
			if (_animator != null)
			{
				_animator.Play(_animationHash);
			}
		}

		public void StopActiveAnimation()
		{
			if (_animator != null)
			{
				int mainId =  Animator.StringToHash(MainBuilding);
				_animator.StopPlayback();
				_animator.SetTrigger(mainId);
			}
		}

		public override void Interact(InputEvent e)
		{
			base.Interact(e);

			var roadsideShopItem = Item as RoadsideShopItem;
			// Shops above the player's level show a coming-soon dialog with the required level;
			// unlocked ones open only when their shape-adjusted position lies in an opened zone.
			if (roadsideShopItem.IsAvaliableOnThisLevel)
			{
				var position = GridUtils.CalculatePositionWithShape(roadsideShopItem.RoadsideShopType.Shape,
					roadsideShopItem.Position);
				if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(position))
				{
					var dialogController = RoadsideShopDialogController.CreateDialog(new RoadsideShopDialogItem
									{
										RoadsideShopItem = Item as RoadsideShopItem,
										BackgroundType = DialogItem.Background.GeneralBlue
									});
					dialogController.Instantiate();
				}
				else
				{
					ComingSoonFabric.InstantiateZoneClosedPopup(position);
				}
			}
			else
			{
				var control = ComingSoonFabric.CreateDialog(roadsideShopItem.RoadsideShopType.Name,
						"coming_soon_shop", "tf_tiser_shop",
						string.Format(Localization.Get("coming_soon_everything", true), roadsideShopItem.RoadsideShopType.LevelAvaliable));
				control.Instantiate();
			}
		}

		private void SomethingBoughtBySomebody(RoadsideShopCellItem cellToFree)
		{
			UpdateOSP();
		}

		private void DropRequirements(int cellId, List<Requirement> requirements)
		{
			// Rewards are dropped at the building only while the shop dialog is closed.
			if (! Toolbox.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(RoadsideShopDialogController)) )
			{
				for (int i = 0; i < requirements.Count; i++)
				{
					Toolbox.Instance.RequirementsManager.DropAndCollect(requirements[i], GameObject.transform.position, true, null);
				}
			}
		}

		private void UpdateOSP()
		{
			var roadShop = Item as RoadsideShopItem;
			// While the shop is still locked the marker is left untouched; once unlocked it is
			// added if bought cells await claiming and removed otherwise.
			bool isLvlOpen = roadShop.RoadsideShopType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
			if (isLvlOpen)
			{
				if (roadShop.HasUnclaimedBoughtCells)
				{
					Toolbox.Instance.OSPSystem.AddPosition(roadShop.Position);
				}
				else
				{
					Toolbox.Instance.OSPSystem.RemovePosition(roadShop.Position);
				}

			}
		}

		public override void UnLinkEvents()
		{
			base.UnLinkEvents();
			if (_inputListener != null)
			{
				// Clears every listener on the component, not only the ones added in LinkEvents.
				_inputListener.RemoveAllListeners();
			}
			Toolbox.Instance.DynamicData.ZoneItems.OnUpdateZones -= ShowNVTPoints;
			var roadShop = Item as RoadsideShopItem;
			roadShop.CellHasBeenBought -= SomethingBoughtBySomebody;
			roadShop.DropRequirements -= DropRequirements;
		}
	}
}
