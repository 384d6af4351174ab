/*
 * Holds the background image style for a search input, created with UIImageConfig defaults. It is
 * replaced in place only when a theme object carries backgroundImageConfig; null input is ignored.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;

    public class UISearchInputConfig
    {
        public UIImageConfig backgroundImageConfig = new UIImageConfig();

        public UISearchInputConfig()
        {
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    this.backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }
            }
        }
    }
}
