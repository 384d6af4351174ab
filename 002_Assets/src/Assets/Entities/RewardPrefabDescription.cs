
/*
 * Plain data describing how one possible reward is shown, with its chance, amount text and
 * tooltip; it has no behaviour.
 */
namespace Assets.Entities
{
    public class RewardPrefabDescription
    {
        public double Chance;
        public string Amount;
        public bool AmountShouldBeShown;
        public string PrefabContentName;
        public BuffInfluence InfluenceType;
        public LocationPointType.LocationPointTooltipDescription TooltipDescription;
    }
}
