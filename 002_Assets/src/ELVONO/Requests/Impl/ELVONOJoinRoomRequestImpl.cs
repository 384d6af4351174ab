/*
 * Request to join a room, carrying the room id and an optional password. Init reads both after the
 * base request fields, and ToJson writes both back unconditionally under the keys they were read
 * from.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOJoinRoomRequestImpl : ELVONORequestImpl, IFIZZJoinRoomRequest
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_PASSWORD = "password";

        private string roomId;
        private string password;

        private ELVONOJoinRoomRequestImpl()
        {
        }

        public string RoomId
        {
            get
            {
                return roomId;
            }
        }
        public string Password
        {
            get
            {
                return password;
            }
        }

        public static ELVONOJoinRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOJoinRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            roomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            // The password is read whether or not the room needs one. Whatever the parser returns
            // for a missing key is stored as is.
            password = FIZZJSONParser.GetString(dict, KEY_PASSWORD, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            dict.Add(KEY_ROOM_ID, RoomId);
            // The password is serialized along with the room id, so any JSON produced from this
            // request contains it.
            dict.Add(KEY_PASSWORD, Password);
            return dict;
        }
    }
}
