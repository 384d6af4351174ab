/*
 * Wraps one avatar style for an avatar selection cell. Its loader passes the avatarConfig
 * sub-object on, and without that key the avatar keeps its avatarContainer defaults.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UIAvatarSelectionCellViewConfig
    {
        public UIAvatarConfig avatarConfig = new UIAvatarConfig();

        public UIAvatarSelectionCellViewConfig()
        {
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("avatarConfig"))
                {
                    this.avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }
            }
        }
    }
}
