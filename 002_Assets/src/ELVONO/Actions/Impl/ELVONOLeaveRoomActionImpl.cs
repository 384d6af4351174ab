/*
 * Models a room action for a user leaving a room, reading the departed user's id and nickname
 * after the base fields. Create is the only way to get an instance, and it returns the object
 * already initialised. ToJson adds the departed user's id and nickname to what the base class produces.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOLeaveRoomActionImpl : ELVONOActionImpl, IFIZZLeaveRoomAction
    {
        const string KEY_LEFT_USER_ID = "leftUserId";
        const string KEY_LEFT_USER_NICK = "leftUserNick";

        string leftUserId;
        string leftUserNick;

        /// <summary>
        /// Private, so callers must go through Create, which always runs Init.
        /// </summary>
        ELVONOLeaveRoomActionImpl() {}

        public string LeftUserId { get { return this.leftUserId; } }

        public string LeftUserNick { get { return this.leftUserNick; } }

        /// <summary>
        /// UserId and Nick are aliases of LeftUserId and LeftUserNick. Both pairs always return the
        /// same two fields read in Init.
        /// </summary>
        public string UserId
        { 
            get { return this.LeftUserId; }
        }

        public string Nick
        { 
            get { return this.LeftUserNick;   }
        }

        public static ELVONOLeaveRoomActionImpl Create(JSONClass dict)
        {
            ELVONOLeaveRoomActionImpl result = new ELVONOLeaveRoomActionImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init (dict);
            this.leftUserId = FIZZJSONParser.GetString(dict, KEY_LEFT_USER_ID, ClassName);
            this.leftUserNick = FIZZJSONParser.GetString(dict, KEY_LEFT_USER_NICK, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass json = base.ToJson();
            json.Add(KEY_LEFT_USER_ID, this.LeftUserId);
            json.Add(KEY_LEFT_USER_NICK, this.LeftUserNick);
            return json;
        }
        
    }
}
