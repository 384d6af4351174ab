/*
 * One tab of a UIButtonBar: the label shown and the data handed back when it is pressed.
 */
namespace ELVONO.UI.Components
{
    public class UIButtonBarItemModel
    {
        public string text;
        public string data;
    }
}
