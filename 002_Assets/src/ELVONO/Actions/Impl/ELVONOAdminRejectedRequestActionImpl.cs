/*
 * Models a room admin turning down a join request, naming the rejected user by id and nick.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Built only through Create, which runs the full Init chain before returning.
    /// </summary>
    internal class ELVONOAdminRejectedRequestActionImpl : ELVONOActionImpl, IFIZZAdminRejectedRequestAction
    {
        const string KEY_REJECTED_USER_ID = "rejectedUserId";
        const string KEY_REJECTED_USER_NICK = "rejectedUserNick";

        string rejectedUserId;
        string rejectedUserNick;

        /// <summary>
        /// Private, so Create is the only way to obtain an instance.
        /// </summary>
        ELVONOAdminRejectedRequestActionImpl() {}

        public string RejectedUserId { get { return this.rejectedUserId; } }

        public string RejectedUserNick { get { return this.rejectedUserNick; } }

        public static ELVONOAdminRejectedRequestActionImpl Create(JSONClass dict)
        {
            // Construction and Init are separate because Init is virtual and must run on the
            // finished object.
            ELVONOAdminRejectedRequestActionImpl result = new ELVONOAdminRejectedRequestActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Read after base.Init, so the common fields are already set.
            this.rejectedUserId = FIZZJSONParser.GetString(dict, KEY_REJECTED_USER_ID, ClassName);
            this.rejectedUserNick = FIZZJSONParser.GetString(dict, KEY_REJECTED_USER_NICK, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            // Written under the same keys Init reads, so ToJson output can be fed back to Create.
            json.Add(KEY_REJECTED_USER_ID, this.RejectedUserId);
            json.Add(KEY_REJECTED_USER_NICK, this.RejectedUserNick);
            return json;
        }
    }
}
