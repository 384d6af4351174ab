/*
 * Join-room action listing the added users as room user data entries.
 */
using System.Collections.Generic;
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Actions 
{
    public interface IFIZZJoinRoomAction : IFIZZAction
    {
        List<ELVONORoomUserData> AddedUsers { get; }                
    }
}
