/*
 * Styles the friends screen by bundling the relationship list, the requests view and an add friend
 * button. Loading hands the relationshipView and requestsView sub-objects down to those nested
 * configs, so one theme object styles the whole screen tree.
 */
using UnityEngine;
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;

namespace ELVONO.UI.Config
{
    public class UIFriendsViewConfig
    {
        public UIRelationshipViewConfig relationshipView;
        public UIRequestsViewConfig requestsView;
        public UIButtonConfig addFriendButton;

        public UIFriendsViewConfig()
        {
            relationshipView = new UIRelationshipViewConfig();
            requestsView = new UIRequestsViewConfig();
            addFriendButton = new UIButtonConfig();
        }

        /// <summary>
        /// Absent keys keep the defaults from the constructor, and a null theme changes nothing.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("relationshipView"))
                {
                    relationshipView.LoadConfigration(jsonClass["relationshipView"].AsObject);
                }

                if (jsonClass.HasKey("requestsView"))
                {
                    requestsView.LoadConfigration(jsonClass["requestsView"].AsObject);
                }

                if (jsonClass.HasKey("addFriendButton"))
                {
                    addFriendButton.LoadConfigration(jsonClass["addFriendButton"].AsObject);
                }

            }
        }
    }
}
