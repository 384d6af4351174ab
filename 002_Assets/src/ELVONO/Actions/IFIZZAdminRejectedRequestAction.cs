using ELVONO.Models;

namespace ELVONO.Actions
{
    /// <summary>
    /// 게스트 요청 거절  Action
    /// </summary>
    public interface IFIZZAdminRejectedRequestAction : IFIZZAction, IFIZZObject
    {
        /// <summary>
        /// 액션의 당하는 사람
        /// </summary>
        string RejectedUserId { get; }

        /// <summary>
        /// 액션의 당하는 사람
        /// </summary>
        string RejectedUserNick { get;}
    }
}
