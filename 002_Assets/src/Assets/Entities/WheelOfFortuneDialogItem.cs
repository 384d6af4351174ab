/*
 * Dialog item that wraps a wheel-of-fortune item, with true and the general black background
 * passed to the base.
 */
namespace Assets.Entities
{
  public class WheelOfFortuneDialogItem : DialogItem
  {
    public WheelOfFortuneItem WheelOfFotuneItem {
      get;
      private set;
    }

    public WheelOfFortuneDialogItem (WheelOfFortuneItem item) : base(true, DialogItem.Background.GeneralBlack)
    {
      this.WheelOfFotuneItem = item;
    }
  }
}
