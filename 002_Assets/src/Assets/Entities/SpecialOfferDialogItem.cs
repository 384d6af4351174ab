/*
 * Holds the dialog data for the offer shown; CreateDialog may replace Offer on an already open
 * dialog.
 */
namespace Assets.Entities
{
	public class SpecialOfferDialogItem : DialogItem
	{
		public BuyCurrencyOffer Offer;

		public SpecialOfferDialogItem(BuyCurrencyOffer offer)
		: base(true, Background.GeneralBlack)
		{
			Offer = offer;
		}
	}
}
