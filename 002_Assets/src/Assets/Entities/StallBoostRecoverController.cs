/*
 * Drives the toolbar that spends a boost to finish a stall's restoration early. CreateToolbar
 * reuses an already open toolbar of this type by pointing it at the new item and parent, or else
 * builds a new one. Instantiate titles it with the stall type name and refreshes it. The base
 * toolbar's timer reads the remaining and full restore times from the overrides below.
 */
using UnityEngine;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class StallBoostRecoverController:BasicBoostToolbarController
	{
		

		private StallBoostRecoverController(StallItem item, Controller parent):base(item, parent)
		{
		}

		/// <summary>
		/// Callers must still call Instantiate on the returned controller; a reused instance keeps
		/// its view and only changes Item and Parent.
		/// </summary>
		public static StallBoostRecoverController CreateToolbar(StallItem item, Controller parent)
		{
			StallBoostRecoverController controller = null;
			if(Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(StallBoostRecoverController)))
			{
				controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(StallBoostRecoverController)) as StallBoostRecoverController;
				controller.Item = item;
				controller.Parent = parent;
			}
			else
			{
				controller = new StallBoostRecoverController(item, parent);
			}
			return controller;
		}

		public override bool Instantiate()
		{
			bool result = base.Instantiate();
			if(result)
			{
				StallItem stallItem = Item as StallItem;

				Fill(stallItem.StallType.Name);
				Update();
			}

			return result;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			// The button needs two presses: the first only arms confirmation, and the second
			// clears it, boosts unless the stall is blocked, and closes the parent's child toolbar
			// either way.
			_view.Button.onClick.Add(new EventDelegate(delegate()
			{
				Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
				if(_view.Button.IsConfirmationActive)
				{
					_view.Button.IsConfirmationActive = false;
					StallItem stallItem = Item as StallItem;
					if(!stallItem.IsBlocked)
					{
						stallItem.BoostRestoring();
					}
					Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
				}
				else
				{
					_view.Button.IsConfirmationActive = true;
				}
			}));
		}

		protected override int GetTimeToFinish()
		{
			StallItem stallItem = Item as StallItem;
			return stallItem.TimeToFinishRestore;
		}

		protected override int GetFullTime()
		{
			StallItem stallItem = Item as StallItem;
			return stallItem.StallType.TimeForRestore;
		}

		/// <summary>
		/// Returning true lets the base Update take the confirmation state into account on each
		/// refresh.
		/// </summary>
		protected override bool GetNeedToCheckConfirmationInUpdate()
		{
			return true;
		}
		protected override void ClearToolbar()
		{
			base.ClearToolbar();
		}
	}
}
