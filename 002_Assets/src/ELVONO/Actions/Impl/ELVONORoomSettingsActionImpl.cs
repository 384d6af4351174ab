/*
 * Models a change to a room's configuration: privacy setting, user limit, password flag, name and
 * an optional avatar. An integer bitmask read from JSON records which of these changed, and each
 * Did* method tests one bit of it. Create runs Init to read every field. ToJson writes the values
 * back but not the bitmask.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONORoomSettingsActionImpl : ELVONOActionImpl, IFIZZRoomSettingsAction
    {
        const string KEY_ROOM_SETTINGS = "roomSettings";
        const string KEY_USER_LIMIT = "userLimit";
        const string KEY_PASSWORD_UPDATED = "passwordUpdated";
        const string KEY_NAME = "name";
        const string KEY_AVATAR = "avatar";
        const string KEY_UDPATED_PROPERTIES = "updatedProperties";

        /// <summary>
        /// These are bit flags packed into updatedProperties. Example: a mask of 10 is 8 | 2,
        /// meaning the user limit and the privacy setting changed, while the name, password and
        /// avatar did not.
        /// </summary>
        const int FRSA_PROPERTY_NAME = 1;
        const int FRSA_PROPERTY_SETTING = 2;
        const int FRSA_PROPERTY_PASSWORD = 4;
        const int FRSA_PROPERTY_USERLIMIT = 8;
        const int FRSA_PROPERTY_AVATAR = 16;
        
        ELVONORoomSettingsActionImpl() {}
        
        ELVONORoomPrivacySetting roomSettings;
        string userLimit;
        bool passwordUpdated;
        string name;
        ELVONOAvatarInfo avatar;
        /// <summary>
        /// This holds the bitmask from the updatedProperties key. It is private and is read only
        /// through DidUpdateProperty.
        /// </summary>
        int UpdatedProperties { get; set; }


        public ELVONORoomPrivacySetting RoomSettings { get { return this.roomSettings; } }

        public string UserLimit { get { return this.userLimit; } }

        public bool PasswordUpdated { get { return this.passwordUpdated; } }

        public string Name { get { return this.name; } }

        public ELVONOAvatarInfo Avatar { get { return this.avatar; } }

        public bool DidUpdateRoomSettings()
        {
            return this.DidUpdateProperty(FRSA_PROPERTY_SETTING);
        }
        
        public bool DidUpdateUserLimit()
        {
            return this.DidUpdateProperty(FRSA_PROPERTY_USERLIMIT);
        }
        
        public bool DidUpdatePassword()
        {
            return this.DidUpdateProperty(FRSA_PROPERTY_PASSWORD);
        }
        
        public bool DidUpdateName()
        {
            return this.DidUpdateProperty(FRSA_PROPERTY_NAME);
        }

        public bool DidUpdateAvatar()
        {
            return this.DidUpdateProperty(FRSA_PROPERTY_AVATAR);
        }

        /// <summary>
        /// This is true only when every bit of property is set in the mask. With a mask of 17,
        /// property 16 gives 17 &amp; 16 = 16, so true; property 4 gives 0, so false.
        /// </summary>
        bool DidUpdateProperty(int property)
        {
            return (this.UpdatedProperties & property) == property;
        }

        public static ELVONORoomSettingsActionImpl Create(JSONClass dict)
        {
			ELVONORoomSettingsActionImpl result = new ELVONORoomSettingsActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
			base.Init(dict);

            // The integer is cast directly to ELVONORoomPrivacySetting, and C# keeps any integer
            // value through such a cast, including one that matches no named member.
            this.roomSettings = (ELVONORoomPrivacySetting)FIZZJSONParser.GetInt(dict, KEY_ROOM_SETTINGS, ClassName);
            this.userLimit = FIZZJSONParser.GetString(dict, KEY_USER_LIMIT, ClassName);
            this.passwordUpdated = FIZZJSONParser.GetBool(dict, KEY_PASSWORD_UPDATED, ClassName);
            this.name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);

            // The avatar is optional. When the parser returns null for this key, avatar stays null
            // and Avatar returns null.
            JSONClass avatarInfo = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            if(avatarInfo != null){
                this.avatar = ELVONOAvatarInfoImpl.Create(avatarInfo);
            }

            // The mask is read last, and Init does not check it against the fields read above it.
            this.UpdatedProperties = FIZZJSONParser.GetInt(dict, KEY_UDPATED_PROPERTIES, ClassName);
			
        }

        public override JSONClass ToJson()
        {
			JSONClass json = base.ToJson();
            // The privacy setting is written as its underlying integer, matching the GetInt read
            // in Init.
            json.Add(KEY_ROOM_SETTINGS, (JSONNode)(new JSONData((int)this.RoomSettings)));
            json.Add(KEY_USER_LIMIT, this.UserLimit);
            json.Add(KEY_PASSWORD_UPDATED, (JSONNode)(new JSONData(this.PasswordUpdated)));
            json.Add(KEY_NAME, this.Name);
            // The avatar is written as its JSON object, or an empty string when there is no avatar.
            json.Add(KEY_AVATAR, this.Avatar != null ? (JSONNode)this.Avatar.ToJson(): (JSONNode)string.Empty);
			return json;
        }
    }
}
