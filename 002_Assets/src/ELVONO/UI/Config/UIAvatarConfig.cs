/*
 * Styles an avatar as a mask image plus a border image, both defaulting to the avatarContainer
 * source; the relationship cell configs later swap the mask source. Loading skips null or empty
 * objects entirely.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;

    public class UIAvatarConfig
    {
        public UIImageConfig maskImageConfig = new UIImageConfig();

        public UIImageConfig borderImageConfig = new UIImageConfig();

        public UIAvatarConfig()
        {
            this.maskImageConfig.source = "avatarContainer";

            this.borderImageConfig.source = "avatarContainer";
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null && jsonClass.Count != 0)
            {
                // Presence is tested by comparing the indexer result with null, unlike the HasKey
                // checks used in the other configs.
                if (jsonClass["maskImageConfig"] != null)
                {
                    this.maskImageConfig.LoadConfigration(jsonClass["maskImageConfig"].AsObject);
                }

                if (jsonClass["borderImageConfig"] != null)
                {
                    this.borderImageConfig.LoadConfigration(jsonClass["borderImageConfig"].AsObject);
                }
            }
        }
    }
}
