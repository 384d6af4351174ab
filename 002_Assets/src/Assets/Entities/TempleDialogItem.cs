/*
 * Dialog item for the temple, built with a general black background and referencing its
 * TempleItem.
 */
namespace Assets.Entities
{
    public class TempleDialogItem : DialogItem
    {
        #region Properties

        /// <summary>
        /// The temple whose dialog this is.
        /// </summary>
        public TempleItem TempleItem { get; protected set; }

        #endregion

        public TempleDialogItem(TempleItem templeItem) : base(true, Background.GeneralBlack)
        {
            TempleItem = templeItem;
        }
    }
}
