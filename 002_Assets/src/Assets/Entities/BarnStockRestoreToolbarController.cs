/*
 * Offers a one-button restore action for a resource storage item: pressing it plays a click sound,
 * calls Restore on the item and closes the toolbar. CreateToolbar reuses an already open toolbar
 * of this type by retargeting its Item and Parent, so callers still call Instantiate. During the
 * tutorial, Instantiate attaches a pointing hand to the button and a one-shot handler that reports
 * the goal as accomplished, and ClearToolbar destroys that hand.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
	public class BarnStockRestoreToolbarController : BasicActionToolbarController
	{
		private TouchingHandleStatic _recoveringHandle;

		private BarnStockRestoreToolbarController(ResourceStorageItem item, Controller parent) : base(item, parent) { }

		public static BarnStockRestoreToolbarController CreateToolbar(ResourceStorageItem item,	Controller parent)
		{
			BarnStockRestoreToolbarController controller = null;
			// Only one such toolbar is kept: an open one is pointed at the new item instead of a
			// second being built.
			if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(BarnStockRestoreToolbarController)))
			{
				controller
					= Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(BarnStockRestoreToolbarController)) as
						BarnStockRestoreToolbarController;
				controller.Item = item;
				controller.Parent = parent;
			}
			else
			{
				controller
					= new BarnStockRestoreToolbarController(item, parent);
			}
			return controller;
		}

		public override bool Instantiate()
		{
			var res = base.Instantiate();
			if (res)
			{
				var barnStockItem = Item as ResourceStorageItem;
				// Shows the storage type's name and its restore reward.
				Fill(barnStockItem.ResourceStorageType.Name, 0, null, false, barnStockItem.ResourceStorageType.RewardForRestore);
				
				if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
				{
					_recoveringHandle
						= new TouchingHandleStatic(0.2f,
							TouchingHandleStatic.HandOrientation.RightBottom, 1f);
					_recoveringHandle.Instantiate();
					_recoveringHandle.GameObject.transform.parent = _view.Button.transform;
					_recoveringHandle.SetPosition(_view.Button.transform.position);

					// Declared before assignment so the lambda can remove itself after the first
					// click; inserting at index 0 makes it run ahead of the handlers already in
					// the list.
					EventDelegate buyingWorkshopAccepted = null;
					buyingWorkshopAccepted = new EventDelegate(() =>
					{
						GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
						_view.Button.onClick.Remove(buyingWorkshopAccepted);
					});
					_view.Button.onClick.Insert(0, buyingWorkshopAccepted);
				}
			}
			return res;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			_view.Button.onClick.Add(new EventDelegate(() =>
				{
					Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
					var barnStockItem = Item as ResourceStorageItem;
					barnStockItem.Restore();
					Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
				}));
		}

		protected override void ClearToolbar()
		{
			if (_recoveringHandle != null)
			{
				_recoveringHandle.Destroy(null);
			}
			base.ClearToolbar();
		}
	}
}
