/*
 * Sticker action whose only added member is the sticker id.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.Actions
{
     public interface IFIZZStickerAction : IFIZZAction
    {
        string StickerId { get; }
    }
}
