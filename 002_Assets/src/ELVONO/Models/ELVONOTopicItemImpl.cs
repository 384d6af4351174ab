/*
 * Builds a topic item from JSON. Localized titles and descriptions are copied from nested JSON
 * objects into string dictionaries, and a custom data string is read. Create constructs the item
 * and calls Init, which runs the base item parsing before the topic fields.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models
{
    internal class ELVONOTopicItemImpl : ELVONOItemImpl, IFIZZTopicItem, IFIZZItem, IFIZZObject
    {
        protected static string USER_TOPIC_ITEM_TITLE_KEY = "titles";
        protected static string USER_TOPIC_ITEM_DESCRIPTION_KEY = "descriptions";
        protected static string USER_TOPIC_ITEM_CUSTOM_DATA_KEY = "customData";

        private Dictionary<string, string> titles;
        private Dictionary<string, string> descriptions;
        private string customData;

        public ELVONOTopicItemImpl()
        {
        }

        public Dictionary<string, string> Titles
        {
            get
            {
                return titles;
            }
        }
        public Dictionary<string, string> Descriptions
        {
            get
            {
                return descriptions;
            }
        }
        public string CustomData
        {
            get
            {
                return customData;
            }
        }

        public static ELVONOTopicItemImpl Create(JSONClass dict)
        {
            var item = new ELVONOTopicItemImpl();
            item.Init(dict);
            return item;
        }
        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            try
            {
                // This dictionary is created first inside the try block. After Init returns,
                // Titles is non-null even when the titles object is absent, as long as base.Init
                // did not throw.
                titles = new Dictionary<string, string>();
                JSONClass _titles = FIZZJSONParser.GetJSONClass(dict, USER_TOPIC_ITEM_TITLE_KEY, ClassName);
                if (_titles != null)
                {
                    IEnumerable<string> titlekeys = _titles.Keys;
                    foreach (string key in titlekeys)
                    {
                        // Dictionary.Add throws on a key that is already present. That exception
                        // goes to the catch, so descriptions and customData may be left unset or
                        // partly filled.
                        titles.Add(key, (string)_titles[key]);
                    }
                }

                // This point is reached only if the titles loop finished. An earlier failure
                // leaves Descriptions null, not empty.
                descriptions = new Dictionary<string, string>();
                JSONClass _descs = FIZZJSONParser.GetJSONClass(dict, USER_TOPIC_ITEM_DESCRIPTION_KEY, ClassName);
                if (_descs != null)
                {
                    IEnumerable<string> keys = _descs.Keys;
                    foreach (string key in keys)
                    {
                        descriptions.Add(key, (string)_descs[key]);
                    }
                }

                customData = FIZZJSONParser.GetString(dict, USER_TOPIC_ITEM_CUSTOM_DATA_KEY, ClassName);
            }
            catch (System.Exception e)
            {
                ELVONO.Utils.ELVONOLogger.E(e);
            }
        }
    }
}
