/*
 * Request that names the room to delete. Init reads the room id after the base request fields, and
 * ToJson writes it back under the same key.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONODeleteRoomRequestImpl : ELVONORequestImpl, IFIZZDeleteRoomRequest
    {
        private const string KEY_ROOM_ID = "roomId";

        private string roomId;

        private ELVONODeleteRoomRequestImpl()
        {
        }

        public string RoomId
        {
            get
            {
                return roomId;
            }
        }

        public static ELVONODeleteRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONODeleteRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // The base fields, including any error, are parsed before this line, so a request that
            // carries an error still gets its room id.
            roomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            dict.Add(KEY_ROOM_ID, RoomId);
            return dict;
        }
    }
}
