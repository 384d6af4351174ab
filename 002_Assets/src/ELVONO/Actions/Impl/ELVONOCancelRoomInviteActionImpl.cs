/*
 * Models the withdrawal of a room invite, naming the invited user by id and nick.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Built only through Create, which runs the full Init chain before returning.
    /// </summary>
    internal class ELVONOCancelRoomInviteActionImpl : ELVONOActionImpl, IFIZZCancelRoomInviteAction
    {
        const string KEY_INVITE_USER_ID = "inviteUserId";
        const string KEY_INVITE_USER_NICK = "inviteUserNick";

        string inviteUserId;
        string inviteUserNick;

        /// <summary>
        /// Private, so Create is the only way to obtain an instance.
        /// </summary>
        ELVONOCancelRoomInviteActionImpl() {}

        public string InviteUserId { get { return this.inviteUserId; } }

        public string InviteUserNick { get { return this.inviteUserNick; } }

        public static ELVONOCancelRoomInviteActionImpl Create(JSONClass dict)
        {
            // Construction and Init are separate because Init is virtual and must run on the
            // finished object.
            ELVONOCancelRoomInviteActionImpl result = new ELVONOCancelRoomInviteActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Read after base.Init, so the common fields are already set.
            this.inviteUserId = FIZZJSONParser.GetString(dict, KEY_INVITE_USER_ID, ClassName);
            this.inviteUserNick = FIZZJSONParser.GetString(dict, KEY_INVITE_USER_NICK, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // Written under the same keys Init reads, so ToJson output can be fed back to Create.
            json.Add(KEY_INVITE_USER_ID, this.InviteUserId);
            json.Add(KEY_INVITE_USER_NICK, this.InviteUserNick);
            return json;
        }
    }
}
