/*
 * Styles an input field as a background image plus a text style. LoadConfigration overlays either
 * one only when the JSON object has its key, and a null object leaves both unchanged.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIInputFieldConfig
    {
        public UIImageConfig backgroundConfig = new UIImageConfig();

        public UITextConfig textConfig = new UITextConfig();

        public UIInputFieldConfig() { }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("textConfig"))
                {
                    textConfig.LoadConfigration(jsonClass["textConfig"].AsObject);
                }
            }
        }
    }
}
