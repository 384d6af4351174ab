/*
 * Styles a group member row with a background, an avatar, and nickname and role labels. The class
 * sits in the ELVONO.UI.Components namespace while its parts come from ELVONO.UI.Config, so
 * callers must use the Components namespace to reach it. The constructor only creates default
 * parts, and LoadConfigration overrides each one whose key is present.
 */
namespace ELVONO.UI.Components
{
    using ELVONO.FIZZJSON;
    using ELVONO.UI.Config;

    public class UIGroupMemberCellViewConfig
    {
        public UIImageConfig backgroundImage;

        public UIAvatarConfig avatar;

        public UITextConfig nickLabel;

        public UITextConfig roleLabel;

        public UIGroupMemberCellViewConfig()
        {
            this.backgroundImage = new UIImageConfig();

            this.avatar = new UIAvatarConfig();

            this.nickLabel = new UITextConfig();

            this.roleLabel = new UITextConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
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

                if (jsonClass.HasKey("nickLabel"))
                {
                    this.nickLabel.LoadConfigration(jsonClass["nickLabel"].AsObject);
                }

                // roleLabel is the one part this row adds over the group creation member row.
                if (jsonClass.HasKey("roleLabel"))
                {
                    this.roleLabel.LoadConfigration(jsonClass["roleLabel"].AsObject);
                }
            }
        }
    }
}
