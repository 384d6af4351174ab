/*
 * Action interface that carries the list of room users removed.
 */
using System.Collections.Generic;
using ELVONO.Models;

namespace ELVONO.Actions
{
    public interface IFIZZAppRemovedUserAction : IFIZZAction, IFIZZObject
    {
        List<ELVONORoomUserData> RemovedUsers { get; }
    }
}
