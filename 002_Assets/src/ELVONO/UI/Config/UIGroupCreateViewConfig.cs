/*
 * Styles the group create screen from top to bottom: the page background, a header with title,
 * back and create buttons, the group avatar and its change button, a name input, a nested password
 * block, an add user button and the member row style. The constructor builds every part so none is
 * null. LoadConfigration fills each part in place from the theme when its key is present, passing
 * nested sub-objects down to the password block and member cell configs.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;

namespace ELVONO.UI.Config
{
    public class UIGroupCreateViewConfig
    {
        /// <summary>
        /// The page background is separate from headerBackgroundImage, so the header can be styled
        /// apart from the rest of the page.
        /// </summary>
        public UIImageConfig backgroundImage;

        public UIImageConfig headerBackgroundImage;
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;
        public UIButtonConfig createButton;

        public UIAvatarConfig avatar;
        public UIButtonConfig changeAvatarButton;

        public UIUpdateSettingsInputConfig nameSettingsInput;

        /// <summary>
        /// Uses the same password block config type as the group password screen. Its header, icon
        /// and two inputs are read from the passwordView sub-object.
        /// </summary>
        public UIPasswordViewConfig passwordView;

        public UIButtonConfig addUserButton;
        public UIGroupCreateMemberCellViewConfig memberCell;

        public UIGroupCreateViewConfig()
        {
            backgroundImage = new UIImageConfig();

            headerBackgroundImage = new UIImageConfig();
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            createButton = new UIButtonConfig();

            avatar = new UIAvatarConfig();
            changeAvatarButton = new UIButtonConfig();

            nameSettingsInput = new UIUpdateSettingsInputConfig();

            passwordView = new UIPasswordViewConfig();

            addUserButton = new UIButtonConfig();
            memberCell = new UIGroupCreateMemberCellViewConfig();
        }

        /// <summary>
        /// Keys are the plain field names, without a Config suffix. A theme key spelled any other
        /// way is skipped, and that part keeps its default.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(jsonClass["backgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("headerBackgroundImage"))
                {
                    headerBackgroundImage.LoadConfigration(jsonClass["headerBackgroundImage"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("createButton"))
                {
                    createButton.LoadConfigration(jsonClass["createButton"].AsObject);
                }

                if (jsonClass.HasKey("avatar"))
                {
                    avatar.LoadConfigration(jsonClass["avatar"].AsObject);
                }

                if (jsonClass.HasKey("changeAvatarButton"))
                {
                    changeAvatarButton.LoadConfigration(jsonClass["changeAvatarButton"].AsObject);
                }

                if (jsonClass.HasKey("nameSettingsInput"))
                {
                    nameSettingsInput.LoadConfigration(jsonClass["nameSettingsInput"].AsObject);
                }

                // Only the passwordView object goes to the nested block, which then looks up its
                // own keys, such as passwordInput, inside it.
                if (jsonClass.HasKey("passwordView"))
                {
                    passwordView.LoadConfigration(jsonClass["passwordView"].AsObject);
                }

                if (jsonClass.HasKey("addUserButton"))
                {
                    addUserButton.LoadConfigration(jsonClass["addUserButton"].AsObject);
                }

                if (jsonClass.HasKey("memberCell"))
                {
                    memberCell.LoadConfigration(jsonClass["memberCell"].AsObject);
                }
            }
        }
    }
}
