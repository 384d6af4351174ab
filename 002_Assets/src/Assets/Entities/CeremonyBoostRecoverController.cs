/*
 * Implements a toolbar that restores a ceremony's boost after a two-press confirmation.
 * CreateToolbar reuses an already open toolbar of this type, or else builds a new one. Instantiate
 * fills the toolbar with the ceremony name and refreshes it. The remaining and full restore times
 * come from the ceremony item, which Item must be, because every override casts it with as.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class CeremonyBoostRecoverController :
	BasicBoostToolbarController
	{

		private CeremonyBoostRecoverController(CeremonyItem item, Controller parent)
			: base(item, parent)
		{

		}

		/// <summary>
		/// The constructor is private, so this is the way to obtain the toolbar. An open instance
		/// is rebound to the new item and parent instead of a second one being opened.
		/// </summary>
		public static CeremonyBoostRecoverController CreateToolbar(CeremonyItem item, Controller parent)
		{
			CeremonyBoostRecoverController result = null;
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(CeremonyBoostRecoverController)))
			{
				result = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(CeremonyBoostRecoverController)) as CeremonyBoostRecoverController;
				result.Item = item;
				result.Parent = parent;
			}
			else
			{
				result = new CeremonyBoostRecoverController(item, parent);
			}
			return result;
		}


		public override bool Instantiate()
		{
			// Fills and updates only when the base reports that it instantiated.
			bool isInstantiated = base.Instantiate();
			if(isInstantiated)
			{
				CeremonyItem ceremonyItem = Item as CeremonyItem;
				Fill(ceremonyItem.CeremonyType.Name);
				Update();
			}
			return isInstantiated;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();

			// The first press only arms confirmation. The second press disarms it, restores the
			// boost unless the ceremony is blocked, and closes the parent's child toolbar in
			// either case.
			_view.Button.onClick.Add(new EventDelegate(() =>
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
				if (_view.Button.IsConfirmationActive)
				{
					_view.Button.IsConfirmationActive = false;
					CeremonyItem ceremonyItem = Item as CeremonyItem;
					if (!ceremonyItem.IsBlocked)
					{
						ceremonyItem.BoostRestoring();
					}
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
				}
				else
				{
					_view.Button.IsConfirmationActive = true;
				}
			}));
		}

		/// <summary>
		/// Remaining restore time of the ceremony.
		/// </summary>
		protected override int GetTimeToFinish()
		{
			CeremonyItem ceremonyType = Item as CeremonyItem;
			return ceremonyType.TimeToFinishRestore;
		}

		/// <summary>
		/// Full restore duration of the ceremony type.
		/// </summary>
		protected override int GetFullTime()
		{
			CeremonyItem ceremonyItem = Item as CeremonyItem;
			return ceremonyItem.CeremonyType.RestoreTime;
		}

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
