/*
 * Sortable sticker pack with a name and description, HD and SD title image lists, separate HD and
 * SD zip URL properties and a sticker count.
 */
using System;
using System.Collections.Generic;

namespace ELVONO.Models
{
    public interface IFIZZStickerPackItem : IFIZZItem, IFIZZObject
    {
        string Name { get; }
        string Description { get; }

        List<String> HDTitleImages { get;}
        List<String> SDTitleImages { get;}

        string HDZipUrl{ get; }
        string getSDZipUrl{ get; }
        
        int StickerCount { get;}
    }
    
}
