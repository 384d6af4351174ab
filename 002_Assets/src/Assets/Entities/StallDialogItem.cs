/*
 * Wraps a StallItem as dialog data, giving the base true and a black background.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class StallDialogItem : DialogItem
    {
        public StallDialogItem(StallItem item) :
            base(true, Background.GeneralBlack)
        {
            StallItem = item;
        }

        public StallItem StallItem { get; protected set; }
    }
}
