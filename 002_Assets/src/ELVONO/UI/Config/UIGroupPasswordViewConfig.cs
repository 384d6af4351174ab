/*
 * Styles the screen for setting a group password: a background, a title, back and done buttons,
 * and the password block with its two inputs. Loading fills each part from the theme when its key
 * is present.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupPasswordViewConfig
    {
        public UIImageConfig backgroundImage;
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;
        public UIButtonConfig doneButton;
        /// <summary>
        /// This is the same type as the group create screen's password block but a separate
        /// instance, so each screen can have its own password look.
        /// </summary>
        public UIPasswordViewConfig passwordView;
        public UIGroupPasswordViewConfig()
        {
            backgroundImage = new UIImageConfig();
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            doneButton = new UIButtonConfig();
            passwordView = new UIPasswordViewConfig();
        }
        /// <summary>
        /// A null theme or any absent key leaves the matching part as the constructor built it.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("doneButton"))
                {
                    doneButton.LoadConfigration(jsonClass["doneButton"].AsObject);
                }

                if (jsonClass.HasKey("passwordView"))
                {
                    passwordView.LoadConfigration(jsonClass["passwordView"].AsObject);
                }
            }
        }
    }
}
