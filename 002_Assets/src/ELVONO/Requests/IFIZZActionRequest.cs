/*
 * Request that carries one action and adds it to the base request members.
 */
using ELVONO.Models;
using ELVONO.Actions;

namespace ELVONO.Requests
{
    public interface IFIZZActionRequest : IFIZZRequest, IFIZZObject
    {
        IFIZZAction Action { get; }
    }
}
