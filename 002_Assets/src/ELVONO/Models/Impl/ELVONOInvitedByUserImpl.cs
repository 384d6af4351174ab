/*
 * Converts an inviting user's nick, avatar and user id between JSON and the ELVONOInvitedByUser
 * model: Create runs Init to fill the protected setters, and ToJson writes the same three keys on
 * top of whatever base.ToJson produces.
 */
using ELVONO.Utils;
using ELVONO.FIZZJSON;

namespace ELVONO.Models.Impl
{
    internal class ELVONOInvitedByUserImpl : ELVONOInvitedByUser
    {
        private const string KEY_NICK = "nick";
        private const string KEY_AVATAR = "avatar";
        private const string KEY_USER_ID = "userId";

        private ELVONOInvitedByUserImpl()
        {
        }

        public static ELVONOInvitedByUserImpl Create(JSONClass dict)
        {
            ELVONOInvitedByUserImpl model = new ELVONOInvitedByUserImpl();
            model.Init(dict);
            return model;
        }
      
        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            Nick = FIZZJSONParser.GetString(dict, KEY_NICK, ClassName);
            JSONClass avatarDict = FIZZJSONParser.GetJSONClass(dict, KEY_AVATAR, ClassName);
            // The avatar key is optional; when GetJSONClass returns null, Avatar stays null.
            if (avatarDict != null)
            {
                Avatar = ELVONOAvatarInfoImpl.Create(avatarDict);
            }
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
        }

        /// <summary>
        /// Converts the current object to a JSON representation.
        /// </summary>
        /// <returns>the converted JsonObject</returns>
        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_NICK, Nick);
            // A null Avatar is written as an empty string instead of an object, so readers of this
            // JSON see either an object or an empty string under avatar.
            result.Add(KEY_AVATAR, Avatar != null ? Avatar.ToJson() : string.Empty);
            result.Add(KEY_USER_ID, UserId);
            return result;
        }
    }
}
