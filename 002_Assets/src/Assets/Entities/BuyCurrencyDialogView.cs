/*
 * Holds the inspector-bound widgets for the currency purchase dialog: labels for the coins and
 * crystals the player owns, a scrolling main grid with separate crystal and coin grids, and a
 * placeholder shown when there is no content.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class BuyCurrencyDialogView : DialogView
	{
		[Header("Common")]
		public UILabel HaveCoinsCountLabel;
		public UILabel HaveCrystallsCountLabel;
		[Space(5)]
		public UIPanel MainScrollPanel;
		public UIScrollView MainScroll;
		public UIGrid MainGrid;
		public UIGrid CrystallsGrid;
		public UIGrid CoinsGrid;

		[Space(-10)]
		[Header("No content")]
		public GameObject NoContentObject;
		public UITexture NoContentCharacterTexture;
		public UILabel NoConentText;
	}
}
