/*
 * Reads an item's id and sort order out of a JSON object for IFIZZItem consumers; subclasses call
 * Init with the parsed dictionary and then read ItemId and SortOrder, which have no setters.
 */
using UnityEngine;
using System;
using ELVONO;
using ELVONO.Utils;
using ELVONO.Models;
using ELVONO.FIZZJSON;

namespace ELVONO.Models
{
    public class ELVONOItemImpl : ELVONOObject, IFIZZItem
    {
        protected static string ITEM_ID_KEY = "itemId";
        protected static string ITEM_SORT_ORDER_KEY = "sortOrder";

        private string itemId;
        private double sortOrder;

        // Constructor
        protected ELVONOItemImpl()
        {
        }

        public string ItemId
        {
            get
            {
                return itemId;
            }
        }
        public double SortOrder
        {
            get
            {
                return sortOrder;
            }
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            // Any exception from the parser is logged and swallowed, so a field read before the
            // failure keeps its value and the rest stay null or 0.
            try
            {
                itemId = FIZZJSONParser.GetString(dict, ITEM_ID_KEY, ClassName);
                sortOrder = FIZZJSONParser.GetDouble(dict, ITEM_SORT_ORDER_KEY, ClassName);
            }
            catch (Exception e)
            {
                ELVONOLogger.E(e);
            }
        }
    }
}
