/*
 * Styles the member list shown inside group settings: a title, an add button and a member cell
 * template, each filled from the theme when its key is present.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.UI.Components;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupMembersViewConfig
    {
        public UITextConfig titleLabel;
        public UIButtonConfig addButton;
        public UIGroupMemberCellViewConfig template;

        public UIGroupMembersViewConfig()
        {
            titleLabel = new UITextConfig();
            addButton = new UIButtonConfig();
            template = new UIGroupMemberCellViewConfig();
        }

        /// <summary>
        /// A null theme or an absent key leaves the part as the constructor built it; nothing is
        /// cleared.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("addButton"))
                {
                    addButton.LoadConfigration(jsonClass["addButton"].AsObject);
                }

                if (jsonClass.HasKey("template"))
                {
                    template.LoadConfigration(jsonClass["template"].AsObject);
                }
            }
        }
    }
}
