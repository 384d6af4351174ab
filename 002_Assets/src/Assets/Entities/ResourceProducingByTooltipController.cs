/*
 * Fills the shared tooltip from a ready-made title and text, each either a localization key or
 * literal text, plus an optional sprite. Without a sprite the Image block stays hidden and the
 * panel is shortened by its height.
 */
using Assets.NGUIUtils;
using UnityEngine;
using Controller = Assets.Arch.Mvc.Controller;

namespace Assets.Entities
{
	public class ResourceProducingByTooltipController : TooltipController
	{
		private TooltipInputTextData _text;
		private TooltipInputTextData _title;
		private string _imageName;

		public ResourceProducingByTooltipController(TooltipInputTextData title, TooltipInputTextData text, string imageName, Controller parent) : base(null, parent)
		{
			_title = title;
			_text = text;
			_imageName = imageName;
		}

		protected override void FillTooltip()
		{
			base.FillTooltip();

			var moduleToShowMask = TooltipModule.Title | TooltipModule.Text;
			moduleToShowMask = !string.IsNullOrEmpty(_imageName) ? moduleToShowMask | TooltipModule.Image : moduleToShowMask;

			ActivateModule(moduleToShowMask);

			// With NeedToLocalize the text is handed to UILocalize as a key; otherwise it is
			// written straight into the UILabel.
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

			_tooltipView.Image.SetSprite(_imageName);

			if (string.IsNullOrEmpty(_imageName))
			{
				// Removes the hidden image's height, e.g. an 80-high image takes a 300-high panel
				// to 220.
				int heightDelta = _tooltipView.Image.height;
				UIPanel rect = GameObject.GetComponent<UIPanel>();
				rect.SetRect(rect.clipOffset.x, rect.clipOffset.y, rect.width, rect.height - heightDelta);
			}
		}
	}
}
