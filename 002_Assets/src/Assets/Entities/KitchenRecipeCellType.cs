/*
 * Describes one slot of a recipe template by pairing a cell Number with the Requirement (Toll)
 * that the slot asks for.
 */
using Assets.Common;

namespace Assets.Entities
{
    public class KitchenRecipeCellType
    {
        public KitchenRecipeCellType(KitchenRecipeCellType_Proto proto)
        {
            Number = proto.Number;
            Toll = new Requirement(proto.Toll);
        }

        public int Number        { get; private set; }
        public Requirement Toll { get; private set; }
    }
}
