/*
 * Models the app (not a room member) removing a user from a room, naming the user by id and nick.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Built only through Create, which runs the full Init chain before returning.
    /// </summary>
    internal class ELVONOAppKickedUserActionImpl : ELVONOActionImpl, IFIZZAppKickedUserAction
    {
        const string KEY_KICKED_USER_ID = "kickedUserId";
        const string KEY_KICKED_USER_NICK = "kickedUserNick";

        string kickedUserId;
        string kickedUserNick;

        /// <summary>
        /// Private, so Create is the only way to obtain an instance.
        /// </summary>
        ELVONOAppKickedUserActionImpl() {}

        public string KickedUserId { get { return this.kickedUserId; } }

        public string KickedUserNick { get { return this.kickedUserNick; } }

        public static ELVONOAppKickedUserActionImpl Create(JSONClass dict)
        {
            // Construction and Init are separate because Init is virtual and must run on the
            // finished object.
            ELVONOAppKickedUserActionImpl result = new ELVONOAppKickedUserActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Read after base.Init, so the common fields are already set.
            this.kickedUserId = FIZZJSONParser.GetString(dict, KEY_KICKED_USER_ID, ClassName);
            this.kickedUserNick = FIZZJSONParser.GetString(dict, KEY_KICKED_USER_NICK, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // Written under the same keys Init reads, so ToJson output can be fed back to Create.
            json.Add(KEY_KICKED_USER_ID, this.KickedUserId);
            json.Add(KEY_KICKED_USER_NICK, this.KickedUserNick);
            return json;
        }
    }
}
