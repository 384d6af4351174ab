/*
 * One entry of the action menu: the id the caller acts on and the label shown.
 */
namespace ELVONO.UI.Components
{
    public class UIActionMenuItemModel
    {
        public string id;
        public string text;
    }
}
