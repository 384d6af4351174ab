/*
 * Text popup with one button: the title key and body come from the item, and the button label key
 * and click callback go to the base.
 */
namespace Assets.Entities
{
    public class ComingSoonPopupPanelWithButton : PopupPanelTextAndButton
    {
        public ComingSoonPopupPanelWithButton(ComingSoonDialogItem item, string buttonLocalizationKey, EventDelegate buttonCallback) 
            : base(item, buttonLocalizationKey, buttonCallback)
        {
            _titleKey = item.TitleKey;
            _description = item.SubDescription;
        }
    }
}
