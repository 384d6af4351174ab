/*
 * Dialog type that builds a new item with a black background and a link back to this type.
 */
namespace Assets.Entities
{
    public class DialogType : Arch.Mvc.Type
    {
        public DialogItem Create()
        {
            return new DialogItem(true, DialogItem.Background.GeneralBlack) { DialogType = this };
        }
    }
}
