/*
 * Fills the shared tooltip with a producible's recipe: a title, the producing time, and one grid
 * cell per required resource showing what the player holds against what is needed. It then resizes
 * the panel to fit the grid.
 */
using UnityEngine;
using Assets.Common;
using Controller = Assets.Arch.Mvc.Controller;
using Assets.NGUIUtils;

namespace Assets.Entities
{
	public class ProducibleTooltipController : TooltipController
	{
		protected ProducibleType _type;

		public ProducibleTooltipController(ProducibleType type, Controller parent)
			: base(null, parent)
		{
			_type = type;
		}

		protected override void FillTooltip()
		{
			base.FillTooltip();

			var needResource = _type.FindMainResource();
			TooltipModule moduleMask = TooltipModule.Title | TooltipModule.Recipe | TooltipModule.Timer;
			ActivateModule(moduleMask);

			_tooltipView.TitleLabel.SetKey(needResource.ResourceType.Name);

			_tooltipView.ProducingTime.text = TimeUtils.FormatTime(_type.ProducingTime, 2, true, " ");

			for (var i = 0; i < _type.RequieringResources.Count; ++i)
			{
				var resouce = _type.RequieringResources[i];
				var gridItem = NGUITools.AddChild(_tooltipView.ComponentsGrid.gameObject, _tooltipGridItem);

				var comp = gridItem.GetComponent<TooltipGridItemView>();
				if (comp == null)
				{
					SystemInformationController.Debug("Tooltip grid item lost");
				}

				var storageItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(resouce.ResourceType);

				comp.Icon.SetSprite(resouce.ResourceType.PrefabForUIName);
				// Shows the stored count over the required count, e.g. 3 held of 5 needed reads
				// "3/5".
				comp.Amount.text = storageItem.Count + "/" + resouce.Count.ToString();
			}

			// The grid holds two cells per row, so 3 resources give ceil(1.5) = 2 rows, and with
			// cellHeight 50 the needed height is 100. The panel grows by the difference from the
			// grid widget's height, or shrinks when that difference is negative.
			float panelHeight = Mathf.CeilToInt(_type.RequieringResources.Count / 2f) * _tooltipView.ComponentsGrid.cellHeight;
			float heightToExpand = panelHeight - _tooltipView.ComponentsGrid.GetComponent<UIWidget>().height;

			UIPanel rect = GameObject.GetComponent<UIPanel>();
			rect.SetRect(rect.clipOffset.x, rect.clipOffset.y, rect.width, rect.height + heightToExpand);
		}
	}
}
