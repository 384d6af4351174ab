/*
 * Defines main tab bar styling: a background image and normal and pressed tab colors, seeded in
 * the constructor and replaced from JSON.
 */
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UIMainTabBarConfig
    {
        public UIImageConfig background;

        public Color tabNormalColor;

        public Color tabPressedColor;

        public UIMainTabBarConfig()
        {
            background = new UIImageConfig();
            background.color = Color.white;

            // The channels are divided by 256, so 176f / 256 gives 0.6875 for red.
            tabNormalColor = new Color(176f / 256, 186f / 256, 188f / 256);
            tabPressedColor = new Color(250f / 256, 45f / 256, 101f / 256);
        }

        public void LoadConfigration(JSONClass json)
        {
            if (json != null)
            {
                if (json.HasKey("background"))
                {
                    background.LoadConfigration(json["background"].AsObject);
                }

                // Unlike background, both colors are reassigned on every non-null load, whether or
                // not their key is present.
                tabNormalColor = Utils.ParseColorFromJson(json, "tabNormalColor");

                tabPressedColor = Utils.ParseColorFromJson(json, "tabPressedColor");
            }
        }
    }
}
