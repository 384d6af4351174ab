/*
 * Holds one change to a relationship list: which list (an integer mapped to
 * ELVONORelationshipListType) and the user ids added to and removed from it. Create runs Init to
 * read these from JSON; ToJson writes them back, turning the enum into its integer and each string
 * list into a JSON array.
 */
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
    internal class ELVONORelationshipListChangeImpl : ELVONORelationshipListChange
    {
        private const string KEY_LIST_ID = "listId";
        private const string KEY_ADDED_USERS = "addedUsers";
        private const string KEY_REMOVED_USERS = "removedUsers";

        private ELVONORelationshipListChangeImpl()
        {
        }

        public static ELVONORelationshipListChangeImpl Create(JSONClass dict)
        {
            ELVONORelationshipListChangeImpl model = new ELVONORelationshipListChangeImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // The integer is cast to the enum without a range check, so a value such as 9 with no
            // named member is kept as (ELVONORelationshipListType)9.
            ListId = (ELVONORelationshipListType)FIZZJSONParser.GetInt(dict, KEY_LIST_ID, ClassName);
            AddedUsers = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_ADDED_USERS, ClassName));
            RemovedUsers = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_REMOVED_USERS, ClassName));

        }

        /// <summary>
        /// Converts the current object to a JSON representation.
        /// </summary>
        /// <returns>the converted JsonObject</returns>
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            // Casting back to int writes the same number that was read, so an unnamed value
            // survives an Init and ToJson pass unchanged.
            result.Add(KEY_LIST_ID, new JSONData((int)ListId));
            result.Add(KEY_ADDED_USERS, FIZZJSONParser.ConvertStringListToJsonArray(AddedUsers));
            result.Add(KEY_REMOVED_USERS, FIZZJSONParser.ConvertStringListToJsonArray(RemovedUsers));
            return result;
        }
    }
}
