/*
 * Friend entry that adds the time and type of help read from its proto to the base friend data. It
 * also offers an ordering by help time, from earliest to latest.
 */
namespace Assets.Entities
{
    public class ExtendedHelpFriendableItem : FriendableItem
    {
        #region Properties

        public int TimeOfHelp { get; private set; }

        public FriendHelpType TypeOfHelp { get; private set; }
        #endregion

        #region Constructors

        public ExtendedHelpFriendableItem(ExtendedHelpFriendableItem_Proto proto)
            : base(proto.FriendableItem)
        {
            TimeOfHelp = proto.TimeOfHelp;
            TypeOfHelp = proto.TypeOfHelp;
        }

        #endregion
        /// <summary>
        /// Fits as a Comparison for List.Sort and returns -1, 0 or 1. Times 5 and 9 put 5 first,
        /// and equal times give 0. Neither argument may be null.
        /// </summary>
        public static int Sort(ExtendedHelpFriendableItem first, ExtendedHelpFriendableItem second)
        {
            int result = 0;

            if (first.TimeOfHelp > second.TimeOfHelp)
            {
                result = 1;
            }
            else if (first.TimeOfHelp < second.TimeOfHelp)
            {
                result = -1;
            }

            return result;
        }
    }
}
