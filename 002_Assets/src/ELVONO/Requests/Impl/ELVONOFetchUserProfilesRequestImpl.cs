/*
 * Request for the profiles of several users. Init turns the JSON id array into a list of strings,
 * and ToJson turns the list back into a JSON array under the same key.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOFetchUserProfilesRequestImpl : ELVONORequestImpl, IFIZZFetchUserProfilesRequest
    {
        private const string KEY_USER_IDS = "userIds";
        private List<string> userIds;

        private ELVONOFetchUserProfilesRequestImpl()
        {
        }

        public List<string> UserIds { get { return userIds; } }

        public static ELVONOFetchUserProfilesRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOFetchUserProfilesRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Whether an absent array gives a null or an empty list depends on the conversion
            // helper. No default is applied here.
            userIds = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_USER_IDS, ClassName));
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            // UserIds is the live list held by the request, so changes made to it by callers show
            // up in this output.
            dict.Add(KEY_USER_IDS, FIZZJSONParser.ConvertStringListToJsonArray(UserIds));
            return dict;
        }
    }
}
