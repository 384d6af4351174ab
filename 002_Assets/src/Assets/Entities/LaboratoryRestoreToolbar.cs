/*
 * Shows the restore dialog for a laboratory, filled with its name, recovery time, toll and reward,
 * plus a button that starts the restore. CreateToolbar reuses a toolbar of this type that is
 * already open, rebinding its item and parent instead of building a second one. While open it
 * hides the parent laboratory's NVT and, during the tutorial, points a hand at the button;
 * ClearToolbar undoes both.
 */
using Assets.Arch.Events;
using Assets.Common;

namespace Assets.Entities
{
	public class LaboratoryRestoreToolbar : BasicActionToolbarController
	{
		TouchingHandleStatic _restoreHandle;

		/// <summary>
		/// Private, so instances come only through CreateToolbar.
		/// </summary>
		LaboratoryRestoreToolbar(LaboratoryItem item, Assets.Arch.Mvc.Controller parent)
			: base(item.AsDialogItem, parent)
		{
		}

		public static LaboratoryRestoreToolbar CreateToolbar(LaboratoryItem item, Assets.Arch.Mvc.Controller parent)
		{
			LaboratoryRestoreToolbar returnToolbar = null;

			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(LaboratoryRestoreToolbar)))
			{
				returnToolbar = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(LaboratoryRestoreToolbar)) as LaboratoryRestoreToolbar;
				returnToolbar.Item = item.AsDialogItem;
				returnToolbar.Parent = parent;
			}
			else
			{
				returnToolbar = new LaboratoryRestoreToolbar(item, parent);
			}

			return returnToolbar;
		}

		public override bool Instantiate()
		{
			bool inst = base.Instantiate();

			if (inst == true)
			{
				// The NVT is hidden only when the parent is a LaboratoryController; ClearToolbar
				// shows it again under the same check.
				var Lcntrl = Parent as LaboratoryController;
				if (Lcntrl != null) {
					Lcntrl.ShowNVT (false);
				}

				LaboratoryItem item = (Item as TempleDialogItem).TempleItem as LaboratoryItem;
				Fill(item.LaboratoryType.Name, item.LaboratoryType.RecoveryTime, item.LaboratoryType.TollForRestore, false, item.LaboratoryType.RewardForRestore);

				if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow == true) 
				{
					// The tutorial hand is parented to the toolbar's GameObject and placed on the
					// button; ClearToolbar destroys it.
					_restoreHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
					_restoreHandle.Instantiate();
					_restoreHandle.GameObject.transform.parent = GameObject.transform;				
					_restoreHandle.SetPosition(_view.Button.transform.position);
				}
			}

			return inst;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			_view.Button.onClick.Add(new EventDelegate(delegate () {

				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");

				LaboratoryItem item = (Item as TempleDialogItem).TempleItem as LaboratoryItem;
				// Restore spends the toll and sends the request; the toolbar then closes straight
				// away without waiting for the server.
				item.Restore();

				if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow == true) 
				{					
					GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
				}

				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar (false);

			}));
		}

		protected override void ClearToolbar() 
		{
			var Lcntrl = Parent as LaboratoryController;
			if (Lcntrl != null) {
				Lcntrl.ShowNVT (true);
			}

			if (_restoreHandle != null)
			{
				_restoreHandle.Destroy();
			}

			base.ClearToolbar();
		}
	}
}
