/*
 * Wraps an order type proto's Id and subtype, and maps the subtype to an analytics hardness name.
 */
using Assets.Common;

namespace Assets.Entities
{
    public class OrderType
    {
        public OrderType(OrderType_Proto orderType)
        {
            Id = orderType.Id;
            Subtype = orderType.Subtype;
        }

        public int Id { get; set; }

        public OrderSubtype Subtype { get; set; }

        public string AnalyticOrderHardness
        {
            get
            {
                // Each result is the name of an AnalyticEventSubtype member, taken from ToString.
                string result = null;
                // ORDER_HARD maps to the Complex name and ORDER_DISH to Kitchen. Any other subtype
                // leaves the result null, so callers must handle a missing name.
                switch (Subtype)
                {
                    case OrderSubtype.ORDER_EASY:
                        result = AnalyticEventSubtype.FirstOrderBoard_Hardness_Easy.ToString();
                        break;
                    case OrderSubtype.ORDER_MIDDLE:
                        result = AnalyticEventSubtype.FirstOrderBoard_Hardness_Middle.ToString();
                        break;
                    case OrderSubtype.ORDER_HARD:
                        result = AnalyticEventSubtype.FirstOrderBoard_Hardness_Complex.ToString();
                        break;
                    case OrderSubtype.ORDER_DISH:
                        result = AnalyticEventSubtype.FirstOrderBoard_Hardness_Kitchen.ToString();
                        break;
                }
                return result;
            }
        }
    }
}
