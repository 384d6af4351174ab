/*
 * Builds a currency pack from a proto, mapping PackId, SpriteForUI and ItemsForPurchasing onto
 * cost, background and rewards.
 */
namespace Assets.Entities
{
	public class BuyCurrencyType : BuyCurrencyBase
	{
		public BuyCurrencyType(BuyCurrency_Proto proto) 
		: base(proto.Id, proto.Name, proto.PackId, proto.SpriteForUI, proto.ItemsForPurchasing)
		{
		}
	}
}
