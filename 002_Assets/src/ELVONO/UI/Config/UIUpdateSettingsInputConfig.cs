/*
 * Styles a settings input row made of a background, an icon, an input field and a message text.
 * The constructor here sets nothing, so all four start from their own constructors' defaults.
 * LoadConfigration replaces each one whose key appears in the theme object.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UIUpdateSettingsInputConfig
    {
        public UIImageConfig backgroundConfig = new UIImageConfig();

        public UIImageConfig iconConfig = new UIImageConfig();

        public UIInputFieldConfig inputFieldConfig = new UIInputFieldConfig();

        public UITextConfig messageConfig = new UITextConfig();

        public UIUpdateSettingsInputConfig()
        {
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            // Each key is handled on its own, so a theme can restyle just the icon; null input
            // leaves everything unchanged.
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    this.backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("iconConfig"))
                {
                    this.iconConfig.LoadConfigration(jsonClass["iconConfig"].AsObject);
                }

                if (jsonClass.HasKey("inputFieldConfig"))
                {
                    this.inputFieldConfig.LoadConfigration(jsonClass["inputFieldConfig"].AsObject);
                }

                if (jsonClass.HasKey("messageConfig"))
                {
                    this.messageConfig.LoadConfigration(jsonClass["messageConfig"].AsObject);
                }
            }
        }
    }
}
