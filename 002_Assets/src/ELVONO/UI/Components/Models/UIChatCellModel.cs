/*
 * Holds one chat list entry: an optional action plus a kind flag telling whether the entry is a
 * chat action or a date header.
 */
using ELVONO.Actions;
using ELVONO.UI.Components.Models;

namespace ELVONO.UI.Components.Models
{
    public class UIChatCellModel
    {
        public UIChatCellModel()
        {
        }

        public IFIZZAction Action { get; set; }
        public UIChatCellModelType Type { get; set; }
        public enum UIChatCellModelType
        {
            ChatAction,
            DateHeader,
        }
    }
}
