/*
 * Search request carrying a name, a search type and a next-page flag. Init reads the three fields
 * after the base request data, and ToJson writes them back as a string, an int and a bool,
 * matching the getters Init uses.
 */
using System;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOSearchRequestImpl : ELVONORequestImpl, IFIZZSearchRequest
    {
        private const string KEY_NAME = "name";
        private const string KEY_TYPE = "type";
        private const string KEY_IS_NEXT_PAGE_AVAILABLE = "isNextPageAvailable";

        private string name;
        private ELVONOSearchType type;
        private bool isNextPageAvailable;

        private ELVONOSearchRequestImpl()
        {
        }

        public string Name
        {
            get
            {
                return name;
            }
        }
        public ELVONOSearchType Type
        {
            get
            {
                return type;
            }
        }
        public bool IsNextPageAvailable
        {
            get
            {
                return isNextPageAvailable;
            }
        }


        public static ELVONOSearchRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOSearchRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            // The type arrives as an integer and is cast to ELVONOSearchType without a range
            // check, so an unknown value keeps its number.
            type = (ELVONOSearchType)FIZZJSONParser.GetInt(dict, KEY_TYPE, ClassName);
            // The flag is stored as read. Nothing in this class changes it after Init.
            isNextPageAvailable = FIZZJSONParser.GetBool(dict, KEY_IS_NEXT_PAGE_AVAILABLE, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            dict.Add(KEY_NAME, Name);
            // The enum goes out as its integer value, the form that Init's GetInt expects.
            dict.Add(KEY_TYPE, new JSONData((int)Type));
            dict.Add(KEY_IS_NEXT_PAGE_AVAILABLE, new JSONData(IsNextPageAvailable));

            return dict;
        }
    }
}
