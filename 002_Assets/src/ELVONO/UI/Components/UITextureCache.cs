/*
 * Keeps the avatar pictures loaded in this run by their url.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// One cache is shared by every caller through SharedTextureCache; textures live only as long
    /// as this process does.
    /// </summary>
    public class UITextureCache
    {
        /// <summary>
        /// Created on the first call to SharedTextureCache and kept from then on.
        /// </summary>
        private static UITextureCache s_sharedCache = null;

        private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public static UITextureCache SharedTextureCache()
        {
            if (s_sharedCache == null)
            {
                s_sharedCache = new UITextureCache();
            }
            return s_sharedCache;
        }

        public void SetCachedTexture(string url, Texture2D texture)
        {
            if (!string.IsNullOrEmpty(url) && texture != null)
            {
                // A second texture for the same url replaces the first. An empty url or a null
                // texture is ignored.
                textures[url] = texture;
            }
        }
    }
}
