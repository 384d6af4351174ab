/*
 * Profile update request. A bit mask records which properties changed, and a settings object holds
 * the new values. Init reads the mask and the settings, then pulls the mood and nick strings out
 * of the settings when they are present. The DidUpdate methods test single bits of the mask, and
 * ToJson writes the mask and the settings object back unchanged.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOUpdateProfileRequestImpl : ELVONORequestImpl, IFIZZUpdateProfileRequest
    {
        private const string KEY_PROFILE_SETTINGS = "profileSettings";
        private const string KEY_UPDATED_PROPERTIES = "updatedProperties";
        public const string KEY_STATUS_KEY = "status";
        public const string KEY_NICK_KEY = "nick";
        public const string KEY_AVATAR_KEY = "avatar";
        /// <summary>
        /// These are single-bit flags combined with OR in UpdatedProperties. For example, a mask of
        /// 0x19 (25) sets mood (0x01), nick (0x08) and avatar (0x10).
        /// </summary>
        private const int HEX_PROPERTY_MOOD = 0x01;
        private const int HEX_PROPERTY_NICK = 0x8;
        private const int HEX_PROPERTY_AVATAR = 0x10;
        private string updatedMood;
        private string updatedNick;
        private JSONClass ProfileSettings { get; set; }
        private int UpdatedProperties { get; set; }

        private ELVONOUpdateProfileRequestImpl()
        {
        }
        public string UpdatedMood
        {
            get
            {
                return updatedMood;
            }
        }
        public string UpdatedNick
        {
            get
            {
                return updatedNick;
            }
        }

        public static ELVONOUpdateProfileRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOUpdateProfileRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);

            UpdatedProperties = FIZZJSONParser.GetInt(dict, KEY_UPDATED_PROPERTIES, ClassName);
            // The settings object is stored whole so ToJson can write it back. Only mood and nick
            // are copied out into fields.
            ProfileSettings = FIZZJSONParser.GetJSONClass(dict, KEY_PROFILE_SETTINGS, ClassName);

            // With no settings object, UpdatedMood and UpdatedNick stay null, whatever the mask
            // says.
            if (ProfileSettings != null)
            {
                updatedMood = FIZZJSONParser.GetString(ProfileSettings, KEY_STATUS_KEY, ClassName);
                updatedNick = FIZZJSONParser.GetString(ProfileSettings, KEY_NICK_KEY, ClassName);
            }
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();

            dict.Add(KEY_UPDATED_PROPERTIES, new JSONData(UpdatedProperties));
            // The same settings object that Init read is added back, including keys this class
            // does not parse.
            dict.Add(KEY_PROFILE_SETTINGS, ProfileSettings);

            return dict;
        }

        public bool DidUpdateStatus()
        {
            bool isUpdated = DidUpdateProperty(HEX_PROPERTY_MOOD);
            return isUpdated;
        }

        public bool DidUpdateNick()
        {
            bool isUpdated = DidUpdateProperty(HEX_PROPERTY_NICK);
            return isUpdated;
        }

        public bool DidUpdateAvatar()
        {
            bool isUpdated = DidUpdateProperty(HEX_PROPERTY_AVATAR);
            return isUpdated;
        }

        /// <summary>
        /// Returns true only when every bit of the argument is set. For a mask of 0x09, 0x09 &amp;
        /// 0x08 is 0x08, so the nick test is true; 0x09 &amp; 0x10 is 0, so the avatar test is
        /// false; and a combined argument of 0x18 is also false.
        /// </summary>
        public bool DidUpdateProperty(int property)
        {
            return (UpdatedProperties & property) == property;
        }
    }
}
