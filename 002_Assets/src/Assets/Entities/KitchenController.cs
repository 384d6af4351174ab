/*
 * Controls a placed kitchen in the scene. It loads the kitchen prefab, and after a successful base
 * instantiation it wires input and item events, occupies its grid place and refreshes. A push on
 * the kitchen opens the kitchen dialog, a closed-zone popup, or a level-gated coming-soon dialog.
 */
using Assets.Arch.Events;
using Assets.Common;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using Assets.Entities;

namespace Assets.Entities
{
	public class KitchenController : PlaceableController
	{
		Assets.Arch.Events.InputListener _inputListener;

		public KitchenController(KitchenItem item) : base(item, Toolbox.Instance.SceneController)
		{
			Prefab = Resources.Load <GameObject>(item.KitchenType.PrefabForScene);
		}

		public override bool Instantiate ()
		{
			bool result = base.Instantiate();
			if (result)
			{
				InstantiateController();
				// Must be fetched before LinkEvents, which registers its handlers on this
				// listener.
				_inputListener = GameObject.GetComponent<InputListener>();
				OccupyPlace();
				LinkEvents();
				Update();

				KitchenItem castedItem = Item as KitchenItem;
			}
			return result;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			_inputListener.AddListener <Assets.Arch.Events.PushEvent>(Bump);
			_inputListener.AddListener <Assets.Arch.Events.PushEvent>(Interact);
			KitchenItem castedItem = Item as KitchenItem;
			castedItem.Update += Update;
			castedItem.BlockPlaceableController += BlockPlaceableController;
		}
		
		public override void Interact(InputEvent e)
		{
			base.Interact(e);
			KitchenItem item = Item as KitchenItem;
			// Level gate: with LevelForAvaliable 7, a level 6 player gets the coming-soon dialog,
			// and a level 7 player goes on to the zone check.
			if (item.KitchenType.LevelForAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level)
			{
				// The occupied cells come from the type's shape offset by the item's position; the
				// kitchen dialog opens only when IsOnOpenedZone accepts them.
				var shape =	Assets.Common.GridUtils.CalculatePositionWithShape(item.KitchenType.Shape , item.Position);

				if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(shape))
				{
					KitchenDialogController dialog = KitchenDialogController.CreateDialog(Item as KitchenItem, this);
					dialog.Instantiate();
				}
				else
				{
					ComingSoonFabric.InstantiateZoneClosedPopup(shape);
				}
			}
			else
			{
				ComingSoonDialogController dialog = ComingSoonFabric.CreateDialog(item.KitchenType.Name, "coming_soon_kitchen", "tf_tiser_kitchen", string.Format(Localization.Get("coming_soon_everything", true),item.KitchenType.LevelForAvaliable));
				dialog.Instantiate();
			}
		}
		
		public override void Bump(InputEvent e)
		{
			base.Bump(e);
			KitchenItem item = Item as KitchenItem;
		}
		
		public override void Update()
		{
			base.Update();
		}
		
		public override void UnLinkEvents()
		{
			base.UnLinkEvents();
			// Removes every listener on the input listener, not only Bump and Interact, so
			// relinking starts from none.
			_inputListener.RemoveAllListeners();
			KitchenItem castedItem = Item as KitchenItem;
			castedItem.Update -= Update;
			castedItem.BlockPlaceableController -= BlockPlaceableController;
		}
		
		private void ThisThingMoved()
		{
			KitchenItem item = Item as KitchenItem;
			BlockPlaceableController(true);
		}
	}
}
