/*
 * Fills the shared tooltip with only a title and a text, each a localization key or literal text.
 * The image is always hidden and its height is taken off the panel, e.g. a 300-high panel with a
 * 64-high image ends 236 high.
 */
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Controller = Assets.Arch.Mvc.Controller;

namespace Assets.Entities
{
	public class SimpleTextTooltipController : TooltipController
	{
		private TooltipInputTextData _text;
		private TooltipInputTextData _title;

		public SimpleTextTooltipController(TooltipInputTextData title, TooltipInputTextData text, Controller parent) : base(null, parent)
		{
			_title = title;
			_text = text;
		}

		protected override void FillTooltip()
		{
			base.FillTooltip();

			TooltipModule moduleMask = TooltipModule.Title | TooltipModule.Text;
			ActivateModule(moduleMask);

			// A key goes through UILocalize, while literal text bypasses it by being written to
			// the UILabel.
			if (_title.NeedToLocalize)
			{
				_tooltipView.TitleLabel.SetKey(_title.Text);
			}
			else
			{
				_tooltipView.TitleLabel.GetComponent<UILabel>().text = _title.Text;
			}
			if (_text.NeedToLocalize)
			{
				_tooltipView.TextLabel.SetKey(_text.Text);
			}
			else
			{
				_tooltipView.TextLabel.GetComponent<UILabel>().text = _text.Text;
			}

			_tooltipView.Image.gameObject.SetActive(false);
			
			int heightDelta = _tooltipView.Image.height;
			UIPanel rect = GameObject.GetComponent<UIPanel>();
			rect.SetRect(rect.clipOffset.x, rect.clipOffset.y, rect.width, rect.height - heightDelta);
		}
	}
}
