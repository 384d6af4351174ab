/*
 * Models a room action in which one user removes another from a room, adding the removed user's id
 * and nickname to whatever the base action reads. Instances come only from Create, which builds an
 * empty object and runs Init on the parsed dictionary. ToJson starts from the base object and
 * writes the same two keys back, so both directions use one key pair.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOKickUserActionImpl : ELVONOActionImpl, IFIZZKickUserAction
    {
        const string KEY_KICKED_USER_ID = "kickedUserId";
        const string KEY_KICKED_USER_NICK = "kickedUserNick";

        string kickedUserId;
        string kickedUserNick;

        /// <summary>
        /// Private, so every instance is built through Create and has had Init applied before any
        /// caller sees it.
        /// </summary>
        ELVONOKickUserActionImpl() {}

        public string KickedUserId { get { return this.kickedUserId; } }

        public string KickedUserNick { get { return this.kickedUserNick; } }
        
        public static ELVONOKickUserActionImpl Create(JSONClass dict)
        {
            ELVONOKickUserActionImpl result = new ELVONOKickUserActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init (dict);
            this.kickedUserId = FIZZJSONParser.GetString(dict, KEY_KICKED_USER_ID, ClassName);
            this.kickedUserNick = FIZZJSONParser.GetString(dict, KEY_KICKED_USER_NICK, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            json.Add(KEY_KICKED_USER_ID, this.KickedUserId);
            json.Add(KEY_KICKED_USER_NICK, this.KickedUserNick);
            return json;
        }
        
    }
}
