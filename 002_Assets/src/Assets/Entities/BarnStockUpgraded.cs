/*
 * Fills the popup shown after a storage upgrade: localization keys for title and description, the
 * type's UI prefab as icon, and the current-level capacity as value.
 */
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
	public class BarnStockUpgraded : PopupPanelInformationController
	{
		public BarnStockUpgraded(ResourceStorageItem item, Controller parent) : base(item, parent) { }

		public override void InstantiateController()
		{
			base.InstantiateController();

			var barnStockItem = Item as ResourceStorageItem;

			_title = "Title_txt_level_congratulations";
			_description = "Title_txt_increase";
			_iconName = barnStockItem.ResourceStorageType.PrefabForUIName;
			_value = barnStockItem.CurrentLevelCapasity.ToString();
		}
	}
}
