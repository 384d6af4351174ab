/*
 * Leave-room request identifying the room by id.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Requests
{
    public interface IFIZZLeaveRoomRequest : IFIZZRequest
    {
        string RoomId { get; }
    }
}
