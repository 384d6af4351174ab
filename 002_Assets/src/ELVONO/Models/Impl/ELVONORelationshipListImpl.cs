/*
 * Models a named relationship list owned by one user: owner id, list type, name and member user
 * ids. Create runs Init to pull these from JSON, with the list type read as an integer and cast to
 * ELVONORelationshipListType and the users converted from a JSON array to a List<string>; ToJson
 * reverses each step under the same keys.
 */
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
    internal class ELVONORelationshipListImpl : ELVONORelationshipList
    {
        private const string KEY_OWNER_ID = "ownerId";
        private const string KEY_LIST_ID = "listId";
        private const string KEY_NAME = "name";
        private const string KEY_USERS = "users";

        private ELVONORelationshipListImpl()
        {
        }

        public static ELVONORelationshipListImpl Create(JSONClass dict)
        {
            ELVONORelationshipListImpl model = new ELVONORelationshipListImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            OwnerId = FIZZJSONParser.GetString(dict, KEY_OWNER_ID, ClassName);
            ListId = (ELVONORelationshipListType)FIZZJSONParser.GetInt(dict, KEY_LIST_ID, ClassName);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            Users = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_USERS, ClassName));
        }

        /// <summary>
        /// Converts the current object to a JSON representation.
        /// </summary>
        /// <returns>the converted JsonObject</returns>
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_OWNER_ID, OwnerId);
            // The enum is written as its integer, matching the GetInt read in Init.
            result.Add(KEY_LIST_ID, new JSONData((int)ListId));
            result.Add(KEY_NAME, Name);
            result.Add(KEY_USERS, FIZZJSONParser.ConvertStringListToJsonArray(Users));
            return result;
        }
    }
}
