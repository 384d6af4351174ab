/*
 * Text popup whose title key and body come from the item's TitleKey and SubDescription.
 */
namespace Assets.Entities
{
    public class ComingSoonPopupPanelController : PopupPanelSimpleTextController
    {
        public ComingSoonPopupPanelController(ComingSoonDialogItem item) : base(item)
        {
            _titleKey = item.TitleKey;
            _description = item.SubDescription;
        }
    }
}
