/*
 * Defines message screen styling, made of a groups list and a group chat view, both created in the
 * constructor. LoadConfigration passes each one its sub-object only when the key exists. A null
 * object or an absent key keeps the current style.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIMessageViewConfig
    {
        public UIGroupsScrollViewConfig groupsScrollView;
        public UIGroupChatViewConfig groupChatViewConfig;

        public UIMessageViewConfig()
        {
            groupsScrollView = new UIGroupsScrollViewConfig();
            groupChatViewConfig = new UIGroupChatViewConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("groupsScrollView"))
                {
                    groupsScrollView.LoadConfigration(jsonClass["groupsScrollView"].AsObject);
                }

                if (jsonClass.HasKey("groupChatViewConfig"))
                {
                    groupChatViewConfig.LoadConfigration(jsonClass["groupChatViewConfig"].AsObject);
                }
            }
        }
    }
}
