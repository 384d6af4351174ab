/*
 * Models an invitation into a room, holding the invited user's id and nickname on top of the base
 * action fields. Create builds the object and fills it through Init. ToJson adds the two invite
 * keys to the base JSON, using the same key names that Init reads.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONORoomInviteActionImpl : ELVONOActionImpl, IFIZZRoomInviteAction
    {
        const string KEY_INVITED_USER_ID = "invitedUserId";
        const string KEY_INVITED_USER_NICK = "invitedUserNick";

        string invitedUserId;
        string invitedUserNick;

        /// <summary>
        /// Private, so an instance only exists after Create has passed it through Init.
        /// </summary>
        ELVONORoomInviteActionImpl() {}

        public string InvitedUserId { get { return this.invitedUserId; } }

        public string InvitedUserNick { get { return this.invitedUserNick; } }
        
        public static ELVONORoomInviteActionImpl Create(JSONClass dict)
        {
            ELVONORoomInviteActionImpl result = new ELVONORoomInviteActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init (dict);
            this.invitedUserId = FIZZJSONParser.GetString(dict, KEY_INVITED_USER_ID, ClassName);
            this.invitedUserNick = FIZZJSONParser.GetString(dict, KEY_INVITED_USER_NICK, ClassName);
        }

        /// <summary>
        /// The invite keys are added after the base fields, so any base key with the same name
        /// would be written first.
        /// </summary>
        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            json.Add(KEY_INVITED_USER_ID, this.InvitedUserId);
            json.Add(KEY_INVITED_USER_NICK, this.InvitedUserNick);
            return json;
        }
        
    }
}
