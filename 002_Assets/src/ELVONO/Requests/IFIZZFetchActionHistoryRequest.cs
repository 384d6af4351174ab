/*
 * Action history request for one room, given by its id.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Requests
{
    public interface IFIZZFetchActionHistoryRequest : IFIZZRequest
    {
        string RoomId { get; }
    }
}
