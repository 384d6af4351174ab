/*
 * Leave action giving the departing user's id and nick; UserId and Nick are marked obsolete, so
 * code using them gets a compiler warning.
 */
using ELVONO.Models;

namespace ELVONO.Actions
{
    public interface IFIZZLeaveRoomAction : IFIZZAction
    {        
        string LeftUserId { get; }
        string LeftUserNick { get; }

        [System.Obsolete("Use LeftUserNick")]
        string UserId { get; }
        [System.Obsolete("Use LeftUserId")]
        string Nick { get; }
    }
}
