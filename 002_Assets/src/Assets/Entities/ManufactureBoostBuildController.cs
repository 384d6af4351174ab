using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	/// <summary>
	/// Singular boost building controller.
	/// </summary>
	public class ManufactureBoostBuildController : BasicBoostToolbarController
	{
		private ManufactureBoostBuildController(ManufactureItem item, Controller parent)
			: base(item, parent)
		{
		}

		public static ManufactureBoostBuildController CreateToolbar(ManufactureItem item, Controller parent)
		{
			ManufactureBoostBuildController controller = null;
			if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof (ManufactureBoostBuildController)))
			{
				controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof (ManufactureBoostBuildController)) as ManufactureBoostBuildController;
				controller.Item = item;
				controller.Parent = parent;
			}
			else
			{
				controller = new ManufactureBoostBuildController(item, parent);
			}
			return controller;
		}

		/// <summary>
		/// Instantiates and fills the panel.
		/// </summary>
		public override bool Instantiate()
		{
			var res = base.Instantiate();
			if (res && Parent.GameObject != null)
			{
			   var castedItem = (ManufactureItem) Item;
				Fill(castedItem.ManufactureType.Name);
				Update();
				this._view.Button.IsConfirmationActive = false;
				Update();
			}

			return res;
		}

		/// <summary>
		/// Subscribes all events when the panel becomes active.
		/// </summary>
		public override void LinkEvents()
		{
			base.LinkEvents();
			_view.Button.onClick.Add(new EventDelegate(() =>
			{
				Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

				// == ТУТ ДЛЯ ТУТОРИАЛА НУЖЕН ОСОБЫЙ КЕЙС! ==
				// == НУЖНО будет не путать игрока, не заставлять снова жать і точно! ==
				if (Toolbox.Instance.TutorialManager.IsTutorialStageNow || _view.Button.IsConfirmationActive)
				{
					this._view.Button.IsConfirmationActive = false;

					var manufactureItem = (ManufactureItem) Item;
					manufactureItem.BoostBuilding();
					TimerDispatcher.Instance.RemoveListener(_timerListener);
					if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
					{
						GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
					}

					Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
				}
				else
				{
					_view.Button.IsConfirmationActive = true;
				}
			}));
		}

		/// <summary>
		/// Returns time to finish of this boost.
		/// </summary>
		protected override int GetTimeToFinish()
		{
			var castedItem = Item as ManufactureItem;
			return castedItem.TimeToFinishBuild;
		}

		/// <summary>
		/// Returns full boost time.
		/// </summary>
		protected override int GetFullTime()
		{
			var castedItem = Item as ManufactureItem;
			return castedItem.ManufactureType.BuildTime;
		}

		/// <summary>
		/// Returns whether the confirmation needs to be checked in update.
		/// </summary>
		protected override bool GetNeedToCheckConfirmationInUpdate()
		{
			return true;
		}
	}
}
