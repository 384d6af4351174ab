/*
 * Stele dialog, opened through CreateDialog. CreateDialog returns the dialog already open when the
 * UI manager reports one; otherwise it builds a new dialog from the stele's dialog item under the
 * interface manager. Instantiate links events only on success, which wires the close button to
 * Close. UnLinkEvents clears that button before the base unlink. The view component is fetched on
 * first use and cached.
 */
using UnityEngine;

using Assets.Arch.Events;
using Assets.Entities;
using Assets.Trials;

namespace Assets.Entities
{
	public class SteleDialogController  : DialogController
	{
	    private SteleDialogView _view;
		private	InputSource		_inputController;

		private SteleDialogController(SteleItem item) 
	        : base(item.AsDialogItem(), Toolbox.Instance.UserInterfacesManagerController)
		{
			Prefab = Resources.Load<GameObject>("SteleDialog");
			_inputController = new TouchInputSource ();
		}

		private SteleDialogView View
		{
			get
			{
				if(_view == null)
				{
					_view = GameObject.GetComponent<SteleDialogView>();
				}
				return _view;
			}
		}

		public static SteleDialogController CreateDialog(Entities.SteleItem item)
		{
			SteleDialogController ret = null;
			// On this path the existing dialog keeps its own item, and the stele passed in is not
			// used.
			if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog (typeof(SteleDialogController))) 
			{
				ret = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog (typeof(SteleDialogController)) as SteleDialogController;
			} 
			else 
			{
				ret = new SteleDialogController (item);
			}
			return ret;
		}

		public override bool Instantiate()
		{
			var res = base.Instantiate();
			if(res)
			{
	            LinkEvents();
			}
			return res;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();

	        View.CloseButton.onClick.Add(new EventDelegate(Close));
		}

		public override void UnLinkEvents()
		{
	        View.CloseButton.onClick.Clear();

			base.UnLinkEvents();
		}
	}
}
