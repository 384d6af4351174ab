/*
 * Room action naming the user whose invite is cancelled, by id and nick.
 */
using ELVONO.Models;

namespace ELVONO.Actions
{
    public interface IFIZZCancelRoomInviteAction : IFIZZAction
    {
        string InviteUserId { get; }     
        string InviteUserNick { get; }   
    }
}
