/*
 * Holds one filled cell of a recipe in progress, copied once from its proto and read-only
 * afterwards. The fields are the cell Number, the helper (null when the proto has none, otherwise
 * wrapped in a FriendableItem) and the two help flags.
 */
using Assets.Common;

namespace Assets.Entities
{
    public class KitchenRecipeCellItem
    {
        public KitchenRecipeCellItem(KitchenRecipeCellItem_Proto proto)
        {
            Number         = proto.Number;
            Helper         = proto.Helper == null ? null : new FriendableItem(proto.Helper);
            CalledForHelp  = proto.CalledForHelp;
            ThankedForHelp = proto.ThankedForHelp;
        }

        public int            Number         { get; private set; }
        public FriendableItem Helper         { get; private set; }
        public bool           CalledForHelp  { get; private set; }
        public bool           ThankedForHelp { get; private set; }
    }
}
