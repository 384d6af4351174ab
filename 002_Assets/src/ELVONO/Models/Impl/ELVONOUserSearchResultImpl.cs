/*
 * Turns a user search response into a list of ELVONOUserProfile objects and back. Init starts a
 * new list and adds one profile per element of the userSearchList array, built by
 * ELVONOUserProfileImpl.Create, so list order follows the array; ToJson serializes each profile
 * into a new array under the same key.
 */
using ELVONO.Utils;
using System.Collections.Generic;
using ELVONO.FIZZJSON;
namespace ELVONO.Models.Impl
{
    internal class ELVONOUserSearchResultImpl : ELVONOUserSearchResult
    {
        private const string KEY_SEARCH_LIST = "userSearchList";

        private ELVONOUserSearchResultImpl()
        {
        }

        public static ELVONOUserSearchResultImpl Create(JSONClass dict)
        {
            ELVONOUserSearchResultImpl model = new ELVONOUserSearchResultImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Creating the list before the loop means an empty array yields an empty list rather
            // than null.
            UserSearchList = new List<ELVONOUserProfile>();
            JSONArray jsonList = FIZZJSONParser.GetJSONArray(dict, KEY_SEARCH_LIST, ClassName);
            foreach (JSONNode obj in jsonList)
            {
                ELVONOUserProfile profile = ELVONOUserProfileImpl.Create(obj.AsObject);
                UserSearchList.Add(profile);
            }
        }

        /// <summary>
        /// Converts the current object to a JSON representation.
        /// </summary>
        /// <returns>the converted JsonObject</returns>
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            JSONArray jsonList = new JSONArray();
            // If UserSearchList is null, an empty array is still written.
            if (UserSearchList != null)
            {
                foreach (ELVONOUserProfile user in UserSearchList)
                {
                    jsonList.Add(user.ToJson());
                }
            }
            result.Add(KEY_SEARCH_LIST, jsonList);
            return result;
        }
    }
}
