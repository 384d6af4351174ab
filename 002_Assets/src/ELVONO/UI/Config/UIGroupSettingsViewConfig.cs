/*
 * Styles the group settings screen: page background, a header with title and back button, the
 * group avatar with a change button, inputs for the name and the limit, password and request
 * buttons, the nested members list, and leave and delete buttons. The constructor creates every
 * part up front. LoadConfigration fills them in place from the theme, each only when its key is
 * present. The membersView sub-object is passed down to the members list config, which loads its
 * own title, add button and template.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupSettingsViewConfig
    {
        public UIImageConfig backgroundImage;

        // Header
        public UIImageConfig headerBackgroundImage;
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;

        public UIAvatarConfig avatar;
        public UIButtonConfig changeAvatarButton;


        /// <summary>
        /// The name and limit inputs share a type but read separate keys, so one can be themed
        /// without the other.
        /// </summary>
        public UIUpdateSettingsInputConfig nameSettingsInput;

        public UIUpdateSettingsInputConfig limitSettingsInput;

        /// <summary>
        /// Here the password and request controls are plain button styles, whereas the create
        /// screen nests a full password block.
        /// </summary>
        public UIButtonConfig passwordButton;
        public UIButtonConfig requestButton;

        public UIGroupMembersViewConfig membersView;

        /// <summary>
        /// Leave and delete have separate keys, so each button is styled on its own.
        /// </summary>
        public UIButtonConfig leaveButton;
        public UIButtonConfig deleteButton;

        public UIGroupSettingsViewConfig()
        {
            backgroundImage = new UIImageConfig();

            headerBackgroundImage = new UIImageConfig();
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();

            avatar = new UIAvatarConfig();
            changeAvatarButton = new UIButtonConfig();


            nameSettingsInput = new UIUpdateSettingsInputConfig();

            limitSettingsInput = new UIUpdateSettingsInputConfig();

            passwordButton = new UIButtonConfig();
            requestButton = new UIButtonConfig();

            membersView = new UIGroupMembersViewConfig();

            leaveButton = new UIButtonConfig();
            deleteButton = new UIButtonConfig();
        }

        /// <summary>
        /// Parts are filled in place, never replaced, so a view already holding one of them sees
        /// the loaded values.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            // A null theme returns without any change.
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

                if (jsonClass.HasKey("limitSettingsInput"))
                {
                    limitSettingsInput.LoadConfigration(jsonClass["limitSettingsInput"].AsObject);
                }

                if (jsonClass.HasKey("passwordButton"))
                {
                    passwordButton.LoadConfigration(jsonClass["passwordButton"].AsObject);
                }

                if (jsonClass.HasKey("requestButton"))
                {
                    requestButton.LoadConfigration(jsonClass["requestButton"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                // Only the membersView object is handed down. Keys inside it, such as addButton,
                // are read by the members config, not here.
                if (jsonClass.HasKey("membersView"))
                {
                    membersView.LoadConfigration(jsonClass["membersView"].AsObject);
                }

                if (jsonClass.HasKey("leaveButton"))
                {
                    leaveButton.LoadConfigration(jsonClass["leaveButton"].AsObject);
                }

                if (jsonClass.HasKey("deleteButton"))
                {
                    deleteButton.LoadConfigration(jsonClass["deleteButton"].AsObject);
                }

            }
        }
    }

}
