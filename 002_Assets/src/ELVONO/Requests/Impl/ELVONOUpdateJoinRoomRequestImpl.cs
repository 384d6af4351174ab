/*
 * Request to change a user's status in a room. Init reads the room id and an integer status after
 * the base fields, and ToJson writes both back in the same forms, so a round trip keeps the
 * values.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOUpdateJoinRoomRequestImpl : ELVONORequestImpl, IFIZZUpdateJoinRoomRequest
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_ROOM_STATUS = "roomStatus";

        private string roomId;
        private ELVONORoomUserStatus roomStatus;

        private ELVONOUpdateJoinRoomRequestImpl()
        {
        }

        public string RoomId
        {
            get
            {
                return roomId;
            }
        }

        public ELVONORoomUserStatus RoomStatus
        {
            get
            {
                return roomStatus;
            }
        }

        public static ELVONOUpdateJoinRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOUpdateJoinRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            roomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            // The status is cast from an integer without validation. A value the enum lacks is
            // kept as its raw number.
            roomStatus = (ELVONORoomUserStatus)FIZZJSONParser.GetInt(dict, KEY_ROOM_STATUS, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            dict.Add(KEY_ROOM_ID, RoomId);
            // The status is serialized as its integer value, matching the GetInt call in Init.
            dict.Add(KEY_ROOM_STATUS, new JSONData((int)RoomStatus));
            return dict;
        }
    }
}
