/*
 * Loads every sprite from two Resources atlases into one shared dictionary keyed by sprite name.
 * GetSprites fills it only while it is empty, so later calls do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public static class GetterStaticDecorationSprites
    {
        private static string[] _atlases = { "tf_atlas_decor_1", "tf_atlas_fences" };

        public static Dictionary<string, Sprite> StaticDecorationSprites = new Dictionary<string, Sprite>();

        public static void GetSprites()
        {
            if (StaticDecorationSprites == null || StaticDecorationSprites.Count <= 0)
            {
                for (int j = 0; j < _atlases.Count(); j++)
                {
                    Sprite[] sprites = Resources.LoadAll<Sprite>(_atlases[j]);
                    for (int i = 0; i < sprites.Count(); i++)
                    {
                        // A sprite name repeated in either atlas makes Add throw
                        // ArgumentException.
                        StaticDecorationSprites.Add(sprites[i].name, sprites[i]);
                    }
                }
            }
        }
    }
}
