/*
 * Profile update request with new mood and nick strings, plus methods telling whether status, nick
 * or avatar changed.
 */
using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Requests
{
    public interface IFIZZUpdateProfileRequest : IFIZZRequest, IFIZZObject
    {
        string UpdatedMood { get; }
        string UpdatedNick { get; }
        bool DidUpdateStatus();
        bool DidUpdateNick();
        bool DidUpdateAvatar();
    }
}
