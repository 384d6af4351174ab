/*
 * Toolbar for collecting a plant's harvest that is reused when already open. CreateToolbar points
 * the open instance at the new plant and parent instead of creating a second one. Hide does not
 * close it: it prepares the farm data for collecting and deactivates the toolbar's children, and
 * ClearToolbar reactivates them before the base cleanup.
 */
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;

namespace Assets.Entities
{
	/// <summary>
	/// Тулбар сбора плодов с дерева/куста: инструмент перетаскивают на плоды (TreeBushCollectDragDropItem)
	/// </summary>
	public class TreeBushCollectHarvestController : ToolbarController
	{
		private TreeBushCollectHarvestController(PlantItem item, Controller parent)
			: base(item, parent, false)
		{
			Prefab = Resources.Load<GameObject>("TreeBushCollectHarvestToolbar");
			_openInterfaceSoundName = string.Empty;
		}

		public static TreeBushCollectHarvestController CreateToolbar(PlantItem item, Controller parent)
		{
			TreeBushCollectHarvestController toolbar;

			if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(TreeBushCollectHarvestController)))
			{
				toolbar = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(TreeBushCollectHarvestController)) as TreeBushCollectHarvestController;

				toolbar.Item = item;
				toolbar.Parent = parent;
			}
			else
			{
				toolbar = new TreeBushCollectHarvestController(item, parent);
			}

			return toolbar;
		}

		public override bool Instantiate()
		{
			bool opened = base.Instantiate();

			if (opened)
			{
				// Positioned only when the base actually opened it.
				SetPositionUsingPivotScripts();
			}

			return opened;
		}

		public override void Hide(Item item = null)
		{
			Toolbox.Instance.DynamicData.PrepareToCollect(true);

			// GetComponentsInChildren also returns the root and, with true, inactive children; the
			// root is skipped so the toolbar's own object stays active.
			foreach (Transform child in GameObject.GetComponentsInChildren<Transform>(true))
			{
				if (child.gameObject != GameObject)
					child.gameObject.SetActive(false);
			}
		}

		protected override void ClearToolbar()
		{
			foreach (Transform child in GameObject.GetComponentsInChildren<Transform>(true))
			{
				if (child.gameObject != GameObject)
					child.gameObject.SetActive(true);
			}

			base.ClearToolbar();
		}
	}
}
