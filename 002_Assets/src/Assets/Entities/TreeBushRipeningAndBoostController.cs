/*
 * Shows the ripening countdown with a boost button for a plant that is still producing. Remaining
 * and total time come from the PlantItem through the base class's time hooks. The boost button
 * needs two clicks: the first arms confirmation and the second boosts. CreateToolbar reuses an
 * already open instance, retargeting its item and parent.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class TreeBushRipeningAndBoostController : BasicBoostToolbarController
	{
		private TreeBushRipeningAndBoostController(PlantItem item, Controller parent)
			: base(item, parent)
		{
		}

		public static TreeBushRipeningAndBoostController CreateToolbar(PlantItem item, Controller parent)
		{
			TreeBushRipeningAndBoostController controller;
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof (TreeBushRipeningAndBoostController)))
			{
				controller =
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(
						typeof (TreeBushRipeningAndBoostController)) as TreeBushRipeningAndBoostController;
				controller.Item = item;
				controller.Parent = parent;
			}
			else
			{
				controller = new TreeBushRipeningAndBoostController(item, parent);
			}
			return controller;
		}

		public override bool Instantiate()
		{
			bool result = base.Instantiate();
			// The title fill and first Update are skipped when the parent tree has no view.
			if (result && Parent.GameObject != null)
			{
				PlantItem plantItem = (PlantItem) Item;
				Fill(plantItem.PlantType.Name);
				Update();
			}
			return result;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();

			// The first click arms the confirmation. The second clears it, removes the timer
			// listener, boosts production and closes the toolbars that are children of the tree's
			// controller.
			_view.Button.onClick.Add(new EventDelegate(() =>
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
				if (_view.Button.IsConfirmationActive)
				{
					_view.Button.IsConfirmationActive = false;
					MonoSingleton<Assets.Arch.Interop.Timers.TimerDispatcher>.Instance.RemoveListener(_timerListener);	
					PlantItem plantItem = (PlantItem)Item;
					plantItem.BoostProduction();
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
				}
				else
				{
					_view.Button.IsConfirmationActive = true;
				}
			}));
		}

		/// <summary>
		/// Remaining time comes from the item, and full time from the current gatherable's
		/// producing time.
		/// </summary>
		protected override int GetTimeToFinish()
		{
			var plantItem = (PlantItem) Item;
			return plantItem.TimeToFinish;
		}

		protected override int GetFullTime()
		{
			var plantItem = (PlantItem) Item;
			return plantItem.CurrentGatherable.ProducingTime;
		}

		/// <summary>
		/// Returning true asks the base Update to keep checking the confirmation state.
		/// </summary>
		protected override bool GetNeedToCheckConfirmationInUpdate()
		{
			return true;
		}
	}
}
