/*
 * A toolbar that offers to restore a location point. It reuses an already open toolbar of this
 * type or builds a new one, and it hides the point's floating toolbars while it is shown. It fills
 * itself from the point type's restore time, cost and rewards, and starts the restore when its
 * button is pressed.
 */
namespace Assets.Entities
{
	public class LocationRestoreToolbar : BasicActionToolbarController
	{
		/// <summary>
		/// Private, so toolbars are obtained only through CreateToolbar.
		/// </summary>
		private LocationRestoreToolbar(LocationPointItem item, Arch.Mvc.Controller parent)
		: base(item, parent) { }

		public static LocationRestoreToolbar CreateToolbar(LocationPointItem item, Arch.Mvc.Controller parent)
		{
			LocationRestoreToolbar toolbar = null;
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(LocationRestoreToolbar)))
			{
				toolbar = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(LocationRestoreToolbar)) as LocationRestoreToolbar;
				// Reusing an open toolbar retargets it to the new point and parent instead of
				// opening a second one.
				toolbar.Item = item;
				toolbar.Parent = parent;
			}
			else
			{
				toolbar = new LocationRestoreToolbar(item, parent);
			}

			return toolbar;
		}

		public override bool Instantiate()
		{
			bool res = base.Instantiate();
			if (res)
			{
				var locationPointController = Parent as LocationPointController;
				if (locationPointController != null)
					locationPointController.ShowNVT(false);

				LocationPointItem it = Item as LocationPointItem;
				Fill(it.LocationPointType.Name,
					it.LocationPointType.TimeForRestore,
					it.LocationPointType.TollForRestore,
					false,
					it.LocationPointType.RewardForRestore);
			}

			return res;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			_view.Button.onClick.Add(new EventDelegate(() => 
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
				// During the tutorial a press also reports a goal accomplished for this toolbar.
				if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
					Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Arch.Events.GoalAccomplishedEvent(this));

				LocationPointItem it = Item as LocationPointItem;
				// Starts the restore on the item first, then closes the current toolbar.
				it.StartRestore();
				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
			}));
		}

		protected override void ClearToolbar()
		{
			// Shows again the point's floating toolbars that were hidden in Instantiate.
			var locationPointController = Parent as LocationPointController;
			if (locationPointController != null)
				locationPointController.ShowNVT(true);
			base.ClearToolbar();
		}
	}
}
