/*
 * Request wrapping one pending join-room request record.
 */
using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Requests
{
    public interface IFIZZUpdatePendingJoinRoomRequest : IFIZZRequest, IFIZZObject
    {
        ELVONOPendingJoinRoomRequestInfo PendingJoinRoomRequest { get; }
    }
}
