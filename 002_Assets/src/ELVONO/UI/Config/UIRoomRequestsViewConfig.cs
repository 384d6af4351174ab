/*
 * Defines room requests screen styling: a top bar image, title text, a back button and a requests
 * view. Every part is built in the constructor, and LoadConfigration overlays it from its own JSON
 * key when that key is present.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UIRoomRequestsViewConfig
    {
        public UIImageConfig topBarBg;

        public UITextConfig titleLabel;

        public UIButtonConfig backButton;

        public UIRequestsViewConfig requestsView;

        public UIRoomRequestsViewConfig()
        {
            topBarBg = new UIImageConfig();
            // No font, size or color is set here. Until JSON supplies them, the title has a null
            // font, size 0 and an all-zero color.
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            requestsView = new UIRequestsViewConfig();
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("topBarBg"))
                {
                    topBarBg.LoadConfigration(jsonClass["topBarBg"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("requestsView"))
                {
                    requestsView.LoadConfigration(jsonClass["requestsView"].AsObject);
                }
            }
        }
    }
}
