using ELVONO.Models;

namespace ELVONO.Actions
{
    /// <summary>
    /// 앱을 킥 한 것 
    /// </summary>
    public interface IFIZZAppKickedUserAction : IFIZZAction, IFIZZObject
    {
        /// <summary>
        /// 킥당한 유저
        /// </summary>
        string KickedUserId { get; }

        /// <summary>
        /// 킥당한 유저
        /// </summary>
        string KickedUserNick { get; }
    }
}
