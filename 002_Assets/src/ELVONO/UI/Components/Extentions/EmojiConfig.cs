/*
 * Maps emoji names to indexes into parallel name and rect arrays for one texture and material. The
 * lookup is built once, on first use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ELVONO.UI.Components.Extentions
{
    /// <summary>
    ///     This scriptable object holds information of emoji texture
    /// </summary>
    public class EmojiConfig : ScriptableObject {
        /// <summary>
        ///     The texture.
        /// </summary>
        public Texture			texture;

        /// <summary>
        ///     The material.
        /// </summary>
        public Material			material;

        /// <summary>
        ///     The names.
        /// </summary>
        public string[]			names;

        /// <summary>
        ///     The rects.
        /// </summary>
        public Rect[]			rects;

        /// <summary>
        /// Cache behind map, which stays null until the first read.
        /// </summary>
        private Dictionary<string, int> map_;

        public float            sizeFactor = 1.3f;

        public Dictionary<string, int> map {
            get {
				// The map is built only once, so later changes to names are not seen. A null names
				// array throws here. When a name repeats, the later index wins; for example, names
				// a, b, a maps a to 2.
				if (map_ == null) {
					map_ = new Dictionary<string, int> ();
					for (int i = 0; i < names.Length; i++) {
						map [names [i]] = i;
					}
				}
				return map_;
			}
        }
    }
}
