/*
 * Holds the widget references for one currency pack slot: title, subtitle, pack and currency
 * icons, a count label, a background button, and the BuyForRealButton and BuyForInnerButton cost
 * buttons.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class BuyCurrencySlotView : MonoBehaviour
	{
		public UILocalize MainTitle;
		public UILocalize Subtitle;
		public UISprite PackIcon;
		public UISprite IconCurrency;
		public UILabel CountLabel;
		public UIButton BackgroundButton;
		public ButtonWithCost BuyForRealButton;
		public ButtonWithCost BuyForInnerButton;
	}
}
