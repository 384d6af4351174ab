/*
 * Reads a room user's id, nick and join method from JSON into ELVONORoomUserData; this class is
 * public and has no ToJson override, so serialization is left to the base class.
 */
using ELVONO.Utils;
using ELVONO.FIZZJSON;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
    public class ELVONORoomUserDataImpl : ELVONORoomUserData
    {
        private const string KEY_USER_ID = "userId";
        private const string KEY_USER_NICK = "userNick";
        private const string KEY_JOIN_METHOD = "joinMethod";

        private ELVONORoomUserDataImpl()
        {
        }

        public static ELVONORoomUserDataImpl Create(JSONClass dict)
        {
            ELVONORoomUserDataImpl model = new ELVONORoomUserDataImpl();
            model.Init(dict);
            return model;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
            UserNick = FIZZJSONParser.GetString(dict, KEY_USER_NICK, ClassName);
            // The join method arrives as an integer and is cast to ELVONORoomJoinMethod unchecked.
            JoinMethod = (ELVONORoomJoinMethod)FIZZJSONParser.GetInt(dict, KEY_JOIN_METHOD, ClassName);
        }
    }
}
