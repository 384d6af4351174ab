/*
 * Holds the inspector-bound widgets for the special offer dialog: background, buy button and
 * countdown; the rewards grid and its background, with coin, crystal and extra-reward blocks; and
 * the character texture, old and new prices and the discount badge.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class SpecialOfferDialogView : DialogView
	{
		[Header("General")]
		public UITexture Background;
		public UIButton BuyButton;
		public UILabel TimerLabel;

		[Header("Rewards")]
		public UIGrid RewardsGrid;
		public UISprite RewardsBackground;
		public UIWidget RewardsCrystallsObject;
		public UILabel RewardsCrystallsLabel;
		public UIWidget RewardsCoinsObject;
		public UILabel RewardsCoinsLabel;
		public UIWidget RewardsAdditionalObject;
		public UIGrid RewardsAdditionalGrid;

		[Header("Data")]
		public UITexture CharacterTexture;
		public UILabel OldCost;
		public UILabel NewCost;
		public GameObject PercentObject;
		public UILabel PercentLabel;
	}
}
