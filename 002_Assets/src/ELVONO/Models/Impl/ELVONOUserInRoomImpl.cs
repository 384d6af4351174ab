/*
 * Represents one room member as a profile id plus room status and role, mapped to and from JSON
 * through Create, Init and ToJson with both enums stored as integers.
 */
using ELVONO.Utils;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;

namespace ELVONO.Models.Impl
{
    internal class ELVONOUserInRoomImpl : ELVONOUserInRoom
    {
        private const string KEY_PROFILE_ID = "profileId";
        private const string KEY_USER_STATUS = "userStatus";
        private const string KEY_USER_ROLE = "userRole";
        
        private ELVONOUserInRoomImpl()
        {
        }

        public static ELVONOUserInRoomImpl Create(JSONClass dict)
        {
            ELVONOUserInRoomImpl model = new ELVONOUserInRoomImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // The three keys read here are the ones ToJson writes; changing one side alone stops
            // this class from reading its own output.
            ProfileId = FIZZJSONParser.GetString(dict, KEY_PROFILE_ID, ClassName);
            UserStatus = (ELVONORoomUserStatus)FIZZJSONParser.GetInt(dict, KEY_USER_STATUS, ClassName);
            UserRole = (ELVONORoomUserRole)FIZZJSONParser.GetInt(dict, KEY_USER_ROLE, ClassName);
        }
        
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_PROFILE_ID, ProfileId);
            // Enums are written with (int) casts to match the GetInt reads in Init.
            result.Add(KEY_USER_STATUS, new JSONData((int)UserStatus));
            result.Add(KEY_USER_ROLE, new JSONData((int)UserRole));
            return result;
        }
    }
}
