/*
 * Styles one row of the user search results: its background, the user's avatar, the nickname text
 * and a tick image. Each part is built in the constructor and filled from the theme when its key
 * is present.
 */
using UnityEngine;
using ELVONO.UI.Components;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UISearchUserCellConfig
    {
        public UIImageConfig backgroundImage;
        public UIAvatarConfig avatar;
        public UITextConfig nickLabel;

        /// <summary>
        /// The tick has its own image style, loaded from the tickImage key and kept apart from the
        /// row background.
        /// </summary>
        public UIImageConfig tickImage;

        public UISearchUserCellConfig()
        {
            backgroundImage = new UIImageConfig();
            avatar = new UIAvatarConfig();
            nickLabel = new UITextConfig();

            tickImage = new UIImageConfig();
        }

        /// <summary>
        /// A null theme leaves all four parts as built.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("avatar"))
                {
                    avatar.LoadConfigration(jsonClass["avatar"].AsObject);
                }

                if (jsonClass.HasKey("nickLabel"))
                {
                    nickLabel.LoadConfigration(jsonClass["nickLabel"].AsObject);
                }

                if (jsonClass.HasKey("tickImage"))
                {
                    tickImage.LoadConfigration(jsonClass["tickImage"].AsObject);
                }
            }
        }
    }

}
