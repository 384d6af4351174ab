/*
 * Item contract adding an item id and a numeric sort order to the object id.
 */
using System;

namespace ELVONO.Models
{
    public interface IFIZZItem : IFIZZObject
    {
        String ItemId { get; }
        double SortOrder { get; }
    }

}
