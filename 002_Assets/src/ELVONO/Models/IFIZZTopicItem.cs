/*
 * Sortable topic item with titles and descriptions held as string-to-string dictionaries, plus a
 * custom data string.
 */
using System;
using System.Collections.Generic;

namespace ELVONO.Models
{
    public interface IFIZZTopicItem : IFIZZItem, IFIZZObject
    {
        Dictionary<string, string> Titles { get; }
        Dictionary<string, string> Descriptions { get; }
        String CustomData { get; }
    }

}
