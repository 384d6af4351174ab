/*
 * Base request: an object id, a settable user data object and a read-only error.
 */
using ELVONO.Models;

namespace ELVONO.Requests
{
    public interface IFIZZRequest : IFIZZObject
    {
       object UserData { get; set; }
       ELVONOError Error { get; }
    }
}
