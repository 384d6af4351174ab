/*
 * Base styling for a relationship list row: a background image, nickname text and an avatar.
 * Subclasses set their defaults in their own constructors, which run after these fields are
 * created, and they inherit this loader, which reads backgroundConfig, nickConfig and avatarConfig
 * from a theme object.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    
    public class UIRelationshipCellConfig
    {
        public UIImageConfig backgroundConfig = new UIImageConfig();

        public UITextConfig  nickConfig       = new UITextConfig();

        public UIAvatarConfig avatarConfig    = new UIAvatarConfig();

        public UIRelationshipCellConfig()
        {
        }

        public virtual void LoadConfigration(JSONClass jsonClass)
        {
            // A null object keeps all current values.
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    this.backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("nickConfig"))
                {
                    this.nickConfig.LoadConfigration(jsonClass["nickConfig"].AsObject);
                }

                if (jsonClass.HasKey("avatarConfig"))
                {
                    this.avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }
            }
        }
    }
}
