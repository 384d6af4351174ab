/*
 * Room creation request carrying an integer user limit, a password flag and password, a room id, a
 * name, a privacy setting, an avatar and a list of member ids.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;
using System.Collections.Generic;

namespace ELVONO.Requests
{
    public interface IFIZZCreateRoomRequest : IFIZZRequest
    {
        int UserLimit { get; }
        bool IsPassword { get; }
        string RoomId { get; }
        string Name { get; }
        string Password { get; }
        ELVONORoomPrivacySetting Settings { get; }
        ELVONOAvatarInfo Avatar { get; } 
        List<string> MemberIds { get; }
    }
}
