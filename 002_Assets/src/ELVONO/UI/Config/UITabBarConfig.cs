/*
 * Styles a tab bar: a white background and a tab button whose text and normal and pressed images
 * share one bluish grey tint, with the disabled image black. A theme object may then replace
 * either part by key.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;
 
    public class UITabBarConfig
    {
        public UIImageConfig backgroundConfig;

        public UIButtonConfig tabButtonConfig;

        public UITabBarConfig()
        {
            this.backgroundConfig = new UIImageConfig();
            this.backgroundConfig.color = Color.white;

            this.tabButtonConfig = new UIButtonConfig();
            // The tint is 176/255 ≈ 0.69, 182/255 ≈ 0.71 and 188/255 ≈ 0.74 for red, green and
            // blue, with alpha 1. These writes rely on UIButtonConfig having built textConfig and
            // all three image configs.
            this.tabButtonConfig.textConfig.color = new Color(176.0f / 255, 182.0f / 255, 188.0f / 255);
            this.tabButtonConfig.textConfig.font = "SourceSansPro-Regular";
            this.tabButtonConfig.textConfig.fontSize = 25;
            this.tabButtonConfig.normalImageConfig.color = new Color(176.0f / 255, 182.0f / 255, 188.0f / 255);
            this.tabButtonConfig.pressedImageConfig.color = new Color(176.0f / 255, 182.0f / 255, 188.0f / 255);
            this.tabButtonConfig.disabledImageConfig.color = Color.black;
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    this.backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("tabButtonConfig"))
                {
                    this.tabButtonConfig.LoadConfigration(jsonClass["tabButtonConfig"].AsObject);
                }
            }
        }
    }
}
