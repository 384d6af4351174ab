using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Sprites of one customize set, one per outfit part (an asset loaded from Resources by the set's name).
    /// </summary>
    public class CustomizeSetSpritesHolder : ScriptableObject
    {
        [Serializable]
        public class PartSprite
        {
            public CustomizeSetType.OutfitPart Part;
            public Sprite Sprite;
        }

        public List<PartSprite> Sprites = new List<PartSprite>();

        public Sprite GetSprite(CustomizeSetType.OutfitPart part)
        {
            for (int i = 0; i < Sprites.Count; i++)
            {
                if (Sprites[i].Part == part)
                {
                    return Sprites[i].Sprite;
                }
            }
            return null;
        }
    }
}
