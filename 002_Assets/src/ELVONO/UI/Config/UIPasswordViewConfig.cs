/*
 * Styles a password block: a header with background and label, an icon, and two settings inputs,
 * one for the password and one for its confirmation. The block is nested inside the group create
 * and group password screen configs, so the same theme shape applies wherever it appears.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIPasswordViewConfig
    {
        public UIImageConfig headerBackgroundImage;
        public UITextConfig headerLabel;
        public UIImageConfig iconImage;
        public UIUpdateSettingsInputConfig passwordInput;
        /// <summary>
        /// The confirm input has its own config and theme key, so the two inputs can look
        /// different. Giving only passwordInput leaves this one at its default.
        /// </summary>
        public UIUpdateSettingsInputConfig passwordConfirmInput;

        public UIPasswordViewConfig()
        {
            headerBackgroundImage = new UIImageConfig();
            headerLabel = new UITextConfig();
            iconImage = new UIImageConfig();
            passwordInput = new UIUpdateSettingsInputConfig();
            passwordConfirmInput = new UIUpdateSettingsInputConfig();
        }

        /// <summary>
        /// Each present key is handed to its part, which fills itself. A null theme does nothing.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("headerBackgroundImage"))
                {
                    headerBackgroundImage.LoadConfigration(jsonClass["headerBackgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("headerLabel"))
                {
                    headerLabel.LoadConfigration(jsonClass["headerLabel"].AsObject);
                }

                if (jsonClass.HasKey("iconImage"))
                {
                    iconImage.LoadConfigration(jsonClass["iconImage"].AsObject);
                }

                if (jsonClass.HasKey("passwordInput"))
                {
                    passwordInput.LoadConfigration(jsonClass["passwordInput"].AsObject);
                }

                if (jsonClass.HasKey("passwordConfirmInput"))
                {
                    passwordConfirmInput.LoadConfigration(jsonClass["passwordConfirmInput"].AsObject);
                }
            }
        }
    }

}
