/*
 * Sticker model with an id, a name, an integer position, and lists of tags and of HD and SD image
 * entries.
 */
using System;
using System.Collections.Generic;

namespace ELVONO.Models
{
    public interface IFIZZSticker : IFIZZObject
    {
        string StickerId { get; }
        string Name { get; }        
        int Postion { get; }

        List<String> Tags { get; }
        List<String> HDImages { get; }
        List<String> SDImages { get; }
    }
    
}
