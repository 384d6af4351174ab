/*
 * Defines main screen styling: background, top bar, title text and a nested tab bar. The
 * constructor sets white backgrounds and a semibold, size 35, black title. LoadConfigration
 * overlays each part only when its key appears in the JSON object.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UIMainViewConfig
    {
        public UIImageConfig backgroundConfig;

        /// <summary>
        /// The JSON key must match this spelling, topBarBackgorundConfig, for the top bar to be
        /// styled.
        /// </summary>
        public UIImageConfig topBarBackgorundConfig;

        public UITextConfig titleConfig;

        /// <summary>
        /// This is its own instance, independent of UIConfig.mainTabBarConfig; values loaded into
        /// one are not copied to the other here.
        /// </summary>
        public UIMainTabBarConfig mainTabBarConfig;

        public UIMainViewConfig()
        {
            backgroundConfig = new UIImageConfig();
            backgroundConfig.color = Color.white;
            topBarBackgorundConfig = new UIImageConfig();
            topBarBackgorundConfig.color = Color.white;
            titleConfig = new UITextConfig();
            titleConfig.font = "SourceSansPro-Semibold";
            titleConfig.fontSize = 35;
            titleConfig.color = Color.black;
            // Built last, it starts with the tab bar's own default colors.
            mainTabBarConfig = new UIMainTabBarConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("topBarBackgorundConfig"))
                {
                    topBarBackgorundConfig.LoadConfigration(jsonClass["topBarBackgorundConfig"].AsObject);
                }

                if (jsonClass.HasKey("titleConfig"))
                {
                    titleConfig.LoadConfigration(jsonClass["titleConfig"].AsObject);
                }

                if (jsonClass.HasKey("mainTabBarConfig"))
                {
                    mainTabBarConfig.LoadConfigration(jsonClass["mainTabBarConfig"].AsObject);
                }
            }
        }
    }
}
