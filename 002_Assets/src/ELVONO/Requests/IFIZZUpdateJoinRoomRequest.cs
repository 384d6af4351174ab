/*
 * Request setting a user's status in one room, given by room id and status.
 */
using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Requests
{
    public interface IFIZZUpdateJoinRoomRequest : IFIZZRequest, IFIZZObject
    {
        string RoomId { get; }
        ELVONORoomUserStatus RoomStatus { get; }
    }
}
