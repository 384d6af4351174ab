/*
 * Styles a group search result row: background, avatar, title, an action button and a separate
 * label for that button. Every part starts from its own constructor's defaults. LoadConfigration
 * routes each matching key to that part's loader, so a theme object can restyle any subset.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UISearchGroupCellViewConfig
    {
        public UIImageConfig backgroundImage;

        public UIAvatarConfig avatar;

        public UITextConfig titleLabel;

        public UIButtonConfig actionButton;

        /// <summary>
        /// This text style is held beside actionButton and loaded from its own actionButtonLabel
        /// key, not from inside the button's object.
        /// </summary>
        public UITextConfig actionButtonLabel;

        public UISearchGroupCellViewConfig()
        {
            this.backgroundImage = new UIImageConfig();

            this.avatar = new UIAvatarConfig();

            this.titleLabel = new UITextConfig();

            this.actionButton = new UIButtonConfig();

            this.actionButtonLabel = new UITextConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            // Each key is checked on its own: an absent key keeps that part's values, and a null
            // object skips every check.
            if (jsonClass != null)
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

                if (jsonClass.HasKey("actionButton"))
                {
                    this.actionButton.LoadConfigration(jsonClass["actionButton"].AsObject);
                }

                if (jsonClass.HasKey("actionButtonLabel"))
                {
                    this.actionButtonLabel.LoadConfigration(jsonClass["actionButtonLabel"].AsObject);
                }
            }
        }
    }
}
