/*
 * Styles the scrolling list of groups: the list's background and the style of a group cell, each
 * filled from the theme when its key is present.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupsScrollViewConfig
    {
        public UIImageConfig background;
        public UIGroupCellViewConfig groupCellViewConfig;

        public UIGroupsScrollViewConfig()
        {
            background = new UIImageConfig();

            groupCellViewConfig = new UIGroupCellViewConfig();
        }

        /// <summary>
        /// The keys here are background and groupCellViewConfig, not backgroundConfig as in the
        /// chat configs, so themes must use these exact names.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("background"))
                {
                    background.LoadConfigration(jsonClass["background"].AsObject);
                }

                if (jsonClass.HasKey("groupCellViewConfig"))
                {
                    groupCellViewConfig.LoadConfigration(jsonClass["groupCellViewConfig"].AsObject);
                }
            }
        }
    }
}
