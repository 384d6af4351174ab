/*
 * Reads a user profile from JSON and writes it back. Create runs Init, which reads the base
 * fields, then the id, nick and mood strings, then a nested avatar object passed to
 * ELVONOAvatarInfoImpl.Create, and finally the privileged flag. ToJson writes the same keys in the
 * same order.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOUserProfileImpl : ELVONOUserProfile
    {
        private const string KEY_USER_ID = "userId";
        private const string KEY_NICK = "nick";
        private const string KEY_MOOD = "mood";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_IS_PRIVILEGED = "isPrivileged";

        private ELVONOUserProfileImpl()
        {
        }

        public static ELVONOUserProfileImpl Create(JSONClass dict)
        {
            ELVONOUserProfileImpl model = new ELVONOUserProfileImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
            Nick = FIZZJSONParser.GetString(dict, KEY_NICK, ClassName);
            UserMood = FIZZJSONParser.GetString(dict, KEY_MOOD, ClassName);
            JSONClass avatarDict = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // Avatar is set only when the nested object was found; otherwise it is left as it was.
            if (avatarDict != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarDict);
            }
            IsPrivileged = FIZZJSONParser.GetBool(dict, KEY_IS_PRIVILEGED, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_USER_ID, UserId);
            result.Add(KEY_NICK, Nick);
            result.Add(KEY_MOOD, UserMood);
            // With no avatar, an empty string is written, so the key is always present but its
            // value is not always an object.
            result.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            result.Add(KEY_IS_PRIVILEGED, new JSONData(IsPrivileged));
            return result;
        }
    }
}
