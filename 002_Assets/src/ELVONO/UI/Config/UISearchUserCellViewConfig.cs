/*
 * Styles a user search result row: a background, an avatar, title text and a mark image. The
 * constructor gives each part its own default instance. LoadConfigration passes each present key's
 * object to the matching part, so the theme JSON for this row uses the four field names as keys.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UISearchUserCellViewConfig
    {
        public UIImageConfig                backgroundImage;
        public UIAvatarConfig               avatar;
        public UITextConfig                 titleLabel;
        public UIImageConfig                markImage;

        public UISearchUserCellViewConfig()
        {
            this.backgroundImage = new UIImageConfig();

            this.avatar = new UIAvatarConfig();

            this.titleLabel = new UITextConfig();

            this.markImage = new UIImageConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            // Absent keys leave their parts as built, and a null object changes nothing at all.
            if(jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    this.backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("avatar"))
                {
                    this.avatar.LoadConfigration(jsonClass["avatar"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    this.titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if(jsonClass.HasKey("markImage"))
                {
                    this.markImage.LoadConfigration(jsonClass["markImage"].AsObject);
                }
            }
        }
    }
}
