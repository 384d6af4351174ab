/*
 * Styles a groups screen: its scrolling group list, join and create buttons and a requests panel.
 * The constructor builds every part, so LoadConfigration can call into each one without null
 * checks. Each JSON key is optional and only overlays the part it names.
 */
using UnityEngine;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupsViewConfig
    {
        public UIGroupsScrollViewConfig groupsScrollView;

        public UIButtonConfig joinButton;

        public UIButtonConfig createButton;

        public UIRequestsViewConfig groupRequestView;

        /// <summary>
        /// These are plain public fields, so LoadConfigration relies on them staying non-null. If
        /// code replaces one with null, a later load that has its key will throw.
        /// </summary>
        public UIGroupsViewConfig()
        {
            groupsScrollView = new UIGroupsScrollViewConfig();
            joinButton = new UIButtonConfig();
            createButton = new UIButtonConfig();
            groupRequestView = new UIRequestsViewConfig();
        }

        public void LoadConfigration(JSONClass json)
        {
            if (json != null)
            {

                if (json.HasKey("groupsScrollView"))
                {
                    groupsScrollView.LoadConfigration(json["groupsScrollView"].AsObject);
                }

                if (json.HasKey("joinButton"))
                {
                    joinButton.LoadConfigration(json["joinButton"].AsObject);
                }

                if (json.HasKey("createButton"))
                {
                    createButton.LoadConfigration(json["createButton"].AsObject);
                }

                if (json.HasKey("groupRequestView"))
                {
                    groupRequestView.LoadConfigration(json["groupRequestView"].AsObject);
                }
            }
        }
    }
}
