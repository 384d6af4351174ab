/*
 * Fills the shared tooltip for a planterable. A locked one explains at which level it opens, and
 * an opened one shows a growing text with its producing time. FillTooltip runs from
 * TooltipController.Instantiate after InstantiateController, so _tooltipView and GameObject are
 * already set.
 */
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;
using Controller = Assets.Arch.Mvc.Controller;

namespace Assets.Entities
{
	public class PlanterableTooltipController : TooltipController
	{
		private PlanterableType _planterable;

		public PlanterableTooltipController(PlanterableType planterable, Controller parent)
			: base(null, parent)
		{
			_planterable = planterable;
		}

		protected override void FillTooltip()
		{
			base.FillTooltip();

			var isOpen = _planterable.IsOpened;
			var needResource = _planterable.FindMainResource();

			// The Timer block is added only for an opened planterable, and the Image block is
			// never turned on here.
			TooltipModule moduleMask = TooltipModule.Title | TooltipModule.Text;
			if (isOpen)
			{
				moduleMask = moduleMask | TooltipModule.Timer;
			}
			ActivateModule(moduleMask);

			_tooltipView.TitleLabel.SetKey(needResource.ResourceType.Name);
			if (!isOpen)
			{
				const string key = "Text_will_be_avaliable_on_specific_level";
				string locText = Localization.Get(key, true);
				if (!string.IsNullOrEmpty(locText) && locText.Contains("{0}"))
				{
					Requirement buildingResource = _planterable.FindMainResource();
					// Stays -1 when the main resource or its type is missing, so the text then
					// reads level -1.
					int lvlToOpen = -1;
					if (buildingResource != null && buildingResource.ResourceType != null)
					{
						lvlToOpen = buildingResource.ResourceType.LevelAvaliable;
					}
					locText = string.Format(locText, lvlToOpen);
				}
				_tooltipView.TextLabel.GetComponent<UILabel>().text = locText;
			}
			else
			{
				_tooltipView.TextLabel.SetKey("Tooltip_growing_bed_text");
			}
			if (isOpen)
			{
				_tooltipView.ProducingTime.text = TimeUtils.FormatTime(_planterable.ProducingTime, 2, true, " ");
			}

			// Shrinks the panel by the image height less the timer label height, e.g. heights 64
			// and 24 shrink it by 40, whether or not the timer is shown.
			int heightDelta = _tooltipView.Image.height - _tooltipView.ProducingTime.height;
			UIPanel rect = GameObject.GetComponent<UIPanel>();
			rect.SetRect(rect.clipOffset.x, rect.clipOffset.y, rect.width, rect.height - heightDelta);
		}
	}
}
