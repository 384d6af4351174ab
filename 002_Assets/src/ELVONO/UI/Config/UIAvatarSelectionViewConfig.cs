/*
 * Holds the two image styles of the avatar selection screen, a background and an overlay drawn
 * over it, and fills them from a theme object.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIAvatarSelectionViewConfig
    {
        public UIImageConfig backgroundImageConfig = new UIImageConfig();
        public UIImageConfig overlayImageConfig = new UIImageConfig();
        public UIAvatarSelectionViewConfig()
        {

        }

        /// <summary>
        /// Each image style is loaded only when its key is in the theme, so with a null theme or
        /// absent keys the styles built with the object stay as they are.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }

                if (jsonClass.HasKey("overlayImageConfig"))
                {
                    overlayImageConfig.LoadConfigration(jsonClass["overlayImageConfig"].AsObject);
                }
            }
        }
    }
}
