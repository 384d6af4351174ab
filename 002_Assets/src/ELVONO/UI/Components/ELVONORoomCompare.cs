/*
 * Two room sort orders, by name as 0 or by activity as 1.
 */
using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.UI.Components
{
    public enum ELVONORoomCompare
    {
        ELVONORoomCompareByName,
        ELVONORoomCompareByActivity
    }
}
