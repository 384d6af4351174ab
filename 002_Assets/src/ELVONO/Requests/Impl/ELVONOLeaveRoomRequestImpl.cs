/*
 * Request to leave a room, identified only by its room id. Init reads the id after the base
 * request fields, and ToJson adds it after the base output.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOLeaveRoomRequestImpl : ELVONORequestImpl, IFIZZLeaveRoomRequest
    {
        private const string KEY_ROOM_ID = "roomId";

        private string roomId;

        private ELVONOLeaveRoomRequestImpl()
        {
        }

        public string RoomId
        {
            get
            {
                return roomId;
            }
        }

        public static ELVONOLeaveRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOLeaveRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // Only the room id is stored. Any other keys in the JSON apart from the base fields
            // are ignored.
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
