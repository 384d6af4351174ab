/*
 * Styles a member row in the group creation list: a background, an avatar and a nickname label,
 * each starting from its own defaults. LoadConfigration hands the backgroundImage, avatar and
 * nickLabel sub-objects to the matching parts. Absent keys or a null object keep what the
 * constructor built.
 */
namespace ELVONO.UI.Config {
    using ELVONO.FIZZJSON;

    public class UIGroupCreateMemberCellViewConfig
    {
        public UIImageConfig backgroundImage;

        public UIAvatarConfig avatar;

        public UITextConfig nickLabel;

        /// <summary>
        /// No styling is set here, so the avatar keeps the avatarContainer mask and border.
        /// </summary>
        public UIGroupCreateMemberCellViewConfig()
        {
            this.backgroundImage = new UIImageConfig();

            this.avatar = new UIAvatarConfig();

            this.nickLabel = new UITextConfig();
        }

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
            }
        }
    }
}
