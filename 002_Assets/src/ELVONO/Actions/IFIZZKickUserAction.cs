/*
 * Kick action naming the kicked user by id and nick.
 */
using ELVONO.Models;

namespace ELVONO.Actions
{
    public interface IFIZZKickUserAction : IFIZZAction
    {
        string KickedUserId { get; }      
        string KickedUserNick { get; }      
    }
}
