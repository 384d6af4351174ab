/*
 * Request that wraps one pending join-room request object. Init parses the nested object into an
 * ELVONOPendingJoinRoomRequestInfo when it is present, and ToJson writes it back only in that
 * case, so a missing object stays missing rather than becoming an empty value.
 */
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Requests.Impl
{
    internal class ELVONOUpdatePendingJoinRoomRequestImpl : ELVONORequestImpl, IFIZZUpdatePendingJoinRoomRequest
    {
        private const string KEY_PENDING_JOIN_ROOM_REQUEST = "pendingJoinRoomRequest";
        private ELVONOPendingJoinRoomRequestInfo pendingJoinRoomRequest;

        private ELVONOUpdatePendingJoinRoomRequestImpl()
        {
        }

        public ELVONOPendingJoinRoomRequestInfo PendingJoinRoomRequest
        {
            get
            {
                return pendingJoinRoomRequest;
            }
        }

        public static ELVONOUpdatePendingJoinRoomRequestImpl Create(JSONClass dict)
        {
            var request = new ELVONOUpdatePendingJoinRoomRequestImpl();
            request.Init(dict);
            return request;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            JSONClass jsonPendingJoinRoomRequest = FIZZJSONParser.GetJSONClass(dict, KEY_PENDING_JOIN_ROOM_REQUEST, ClassName);
            // If the nested object is absent, the field stays null and PendingJoinRoomRequest
            // returns null.
            if (jsonPendingJoinRoomRequest != null)
            {
                pendingJoinRoomRequest = ELVONOPendingJoinRoomRequestInfoImpl.Create(jsonPendingJoinRoomRequest);
            }
        }

        public override JSONClass ToJson()
        {
            JSONClass dict = base.ToJson();
            // Unlike the base error field, this key is left out rather than written as an empty
            // string when there is no value.
            if (PendingJoinRoomRequest != null)
            {
                dict.Add(KEY_PENDING_JOIN_ROOM_REQUEST, PendingJoinRoomRequest.ToJson());
            }
            return dict;
        }
    }
}
