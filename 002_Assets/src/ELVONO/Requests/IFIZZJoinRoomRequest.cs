/*
 * Join-room request giving a room id and a password string.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Requests
{
    public interface IFIZZJoinRoomRequest : IFIZZRequest
    {
        string RoomId { get; }
        string Password { get; }
    }
}
