/*
 * Invite action naming the invited user by id and nick.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Actions
{
    public interface IFIZZRoomInviteAction : IFIZZAction
    {        
        string InvitedUserId { get; }       
        string InvitedUserNick { get; }       
    }

}
