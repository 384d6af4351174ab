/*
 * Holds the dialog data for the currency purchase dialog, recording which mode section is active,
 * with a general black background passed to the base.
 */
namespace Assets.Entities
{
	public class BuyCurrencyDialogItem : DialogItem
	{
		public Mode ActiveMode;

		public BuyCurrencyDialogItem(Mode mode)
		: base(true, Background.GeneralBlack)
		{
			ActiveMode = mode;
		}

		public enum Mode
		{
			NovicePackOffers = 0,
			CommonOffers = 1,
			Crystals = 2,
			Coins = 3
		}
	}
}
