/*
 * Information popup whose title, description and icon name come straight from constructor
 * arguments, stored into the base panel's protected fields.
 */
namespace Assets.Entities {
    public class PopupTimerPanelController : PopupPanelInformationController {
        public PopupTimerPanelController(Assets.Arch.Mvc.Item item, Assets.Arch.Mvc.Controller parent, string title, string description, string icon) : base(item, parent) {
            _title = title;
            _description = description;
            _iconName = icon;
        }
    }
}
