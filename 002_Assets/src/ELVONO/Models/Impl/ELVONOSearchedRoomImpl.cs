/*
 * Describes one room returned by a search: id, name, avatar, type, user limit, current user count
 * and privacy setting. Create runs Init to read them from JSON, with type and setting cast from
 * integers and the avatar built only when its key yields an object; ToJson writes all seven keys
 * back, using integers for the enums and counts.
 */
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
    internal class ELVONOSearchedRoomImpl : ELVONOSearchedRoom
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_NAME = "name";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_TYPE = "type";
        private const string KEY_USER_LIMIT = "userLimit";
        private const string KEY_USER_COUNT = "userCount";
        private const string KEY_ROOM_SETTINGS = "roomSettings";

        private ELVONOSearchedRoomImpl()
        {
        }

        public static ELVONOSearchedRoomImpl Create(JSONClass dict)
        {
            ELVONOSearchedRoomImpl model = new ELVONOSearchedRoomImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            UserLimit = FIZZJSONParser.GetInt(dict, KEY_USER_LIMIT, ClassName);
            UserCount = FIZZJSONParser.GetInt(dict, KEY_USER_COUNT, ClassName);
            // Type and RoomSettings are plain integer casts, so numbers outside the enums' named
            // members pass through as they are.
            Type = (ELVONORoomType)FIZZJSONParser.GetInt(dict, KEY_TYPE, ClassName);
            RoomSettings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_ROOM_SETTINGS, ClassName);
            JSONClass avatarDict = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            if (avatarDict != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarDict);
            }
        }
        
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_ROOM_ID, RoomId);
            result.Add(KEY_NAME, Name);
            // With no avatar, an empty string is written in place of the object, so consumers must
            // accept either form under avatar.
            result.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            result.Add(KEY_TYPE, new JSONData((int)Type));
            result.Add(KEY_USER_LIMIT, new JSONData(UserLimit));
            result.Add(KEY_USER_COUNT, new JSONData(UserCount));
            result.Add(KEY_ROOM_SETTINGS, new JSONData((int)RoomSettings));
            return result;
        }
    }
}
