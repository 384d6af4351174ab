/*
 * Holds the inspector-bound widgets for one offer card: title and background, an optional special
 * mark with sparkle, a countdown, coin and crystal amounts in a grid, a grid of extra rewards, and
 * background and buy buttons. Subtype is kept out of the inspector.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class BuyCurrencyOfferView : MonoBehaviour
	{
		[Header("Top")]
		public UILocalize MainTitle;
		public UISprite BackgroundImage;
		
		[Header("SpecialMark")]
		public GameObject SparkleObject;
		public GameObject SpecialMarkObject;
		public UILocalize SpecialMarkLocalize;

		[Header("Timer")]
		public GameObject TimerObject;
		public UILabel TimerLabel;

		[Header("MainRewards")]
		public UIGrid MainCurrenciesGrid;
		public GameObject CrystallsObject;
		public UILabel CrystallsCountLabel;
		public GameObject CoinsObject;
		public UILabel CoinsCountLabel;

		[Header("AdditionalRewards")]
		public GameObject AdditionalRewardsObject;
		public UIGrid AdditionalRewardsGrid;

		[Header("Buttons")]
		public UIButton BackgroundButton;
		public ButtonWithCost BuyButton;

		[HideInInspector]
		public BuyCurrencyOfferSubtype Subtype;
	}
}
