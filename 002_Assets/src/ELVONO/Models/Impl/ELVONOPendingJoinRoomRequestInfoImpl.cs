/*
 * Maps a pending join-room request between JSON and ELVONOPendingJoinRoomRequestInfo: Create runs
 * Init to read room id, pending flag and user id into the internal setters, and ToJson writes the
 * same keys back.
 */
using ELVONO.Utils;
using ELVONO.FIZZJSON;
namespace ELVONO.Models.Impl
{
    internal class ELVONOPendingJoinRoomRequestInfoImpl : ELVONOPendingJoinRoomRequestInfo
    {
        private const string KEY_ROOM_ID = "roomId";
        private const string KEY_IS_REQUEST_PENDING = "isRequestPending";
        private const string KEY_USER_ID = "userId";

        private ELVONOPendingJoinRoomRequestInfoImpl()
        {
        }

        public static ELVONOPendingJoinRoomRequestInfoImpl Create(JSONClass dict)
        {
            ELVONOPendingJoinRoomRequestInfoImpl model = new ELVONOPendingJoinRoomRequestInfoImpl();
            model.Init(dict);
            return model;
        }
        
        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            RoomId = FIZZJSONParser.GetString(dict, KEY_ROOM_ID, ClassName);
            // The keys read here are the same ones ToJson writes, so changing one side alone stops
            // this class from reading its own output.
            IsRequestPending = FIZZJSONParser.GetBool(dict, KEY_IS_REQUEST_PENDING, ClassName);
            UserId = FIZZJSONParser.GetString(dict, KEY_USER_ID, ClassName);
        }


        public override JSONClass ToJson()
        {
            JSONClass result = base.ToJson();
            result.Add(KEY_ROOM_ID, RoomId);
            // The bool is wrapped in a JSONData node before adding; the two ids are added as plain
            // strings.
            result.Add(KEY_IS_REQUEST_PENDING, new JSONData(IsRequestPending));
            result.Add(KEY_USER_ID, UserId);
            return result;
        }
    }
}
