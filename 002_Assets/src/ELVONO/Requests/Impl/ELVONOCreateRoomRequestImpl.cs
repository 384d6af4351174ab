/*
 * Describes a room to be created: name, password flag and value, privacy setting, avatar, member
 * ids, user limit and room id. Create builds it through Init, which reads each field after the
 * base request data. ToJson writes every key back, so the output always holds the full set.
 */
using System.Collections.Generic;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOCreateRoomRequestImpl : ELVONORequestImpl, IFIZZCreateRoomRequest
    {
        private const string KEY_NAME = "name";
        private const string KEY_PASSWORD = "password";
        private const string KEY_IS_PASSWORD = "isPassword";
        private const string KEY_SETTINGS = "settings";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_MEMBER_IDS = "memberIds";
        private const string KEY_USER_LIMIT = "userLimit";
        private const string KEY_ROOM_ID = "roomId";

        private int userLimit;
        private bool isPassword;
        private string roomId;
        private string name;
        private string password;
        private ELVONORoomPrivacySetting settings;
        private ELVONOAvatarInfo avatar;
        private List<string> memberIds;

        private ELVONOCreateRoomRequestImpl()
        {
        }

        public int UserLimit
        {
            get
            {
                return userLimit;
            }
        }
        public bool IsPassword
        {
            get
            {
                return isPassword;
            }
        }
        public string RoomId
        {
            get
            {
                return roomId;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
        }
        public string Password
        {
            get
            {
                return password;
            }
        }
        public ELVONORoomPrivacySetting Settings
        {
            get
            {
                return settings;
            }
        }
        public ELVONOAvatarInfo Avatar
        {
            get
            {
                return avatar;
            }
        }
        public List<string> MemberIds
        {
            get
            {
                return memberIds;
            }
        }

        public static ELVONOCreateRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOCreateRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            password = FIZZJSONParser.GetString(dict, KEY_PASSWORD, ClassName);
            isPassword = FIZZJSONParser.GetBool(dict, KEY_IS_PASSWORD, ClassName);
            // The privacy setting arrives as an integer and is cast to the enum without checking.
            // ToJson writes it back as the same integer.
            settings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_SETTINGS, ClassName);
            JSONClass jsonAvatar = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // With no avatar object, avatar stays null. ToJson then writes an empty string in its
            // place.
            if (jsonAvatar != null)
            {
                avatar = ELVONOAvatarInfoImpl.Create(jsonAvatar);
            }
            // The member id array is passed straight into the conversion helper, whether or not
            // the key was found.
            memberIds = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_MEMBER_IDS, ClassName));
            userLimit = FIZZJSONParser.GetInt(dict, KEY_USER_LIMIT, ClassName);
            roomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();

            dict.Add(KEY_NAME, Name);
            dict.Add(KEY_PASSWORD, Password);
            // Bools and ints are wrapped in JSONData so they serialize as JSON values matching
            // what GetBool and GetInt read.
            dict.Add(KEY_IS_PASSWORD, new JSONData(IsPassword));
            dict.Add(KEY_SETTINGS, new JSONData((int)Settings));
            // The avatar key is always present in the output. It holds the avatar's JSON or an
            // empty string, and Init only builds an avatar when GetJSONClass returns an object.
            dict.Add(KEY_AVATAR, Avatar != null ? (JSONNode)Avatar.ToJson() : (JSONNode)string.Empty);
            dict.Add(KEY_MEMBER_IDS, FIZZJSONParser.ConvertStringListToJsonArray(MemberIds));
            dict.Add(KEY_USER_LIMIT, new JSONData(UserLimit));
            dict.Add(KEY_ROOM_ID, RoomId);
            return dict;
        }
    }
}
