/*
 * Styles the group chat screen: a background, a header with a title and back and settings buttons,
 * and the whole chat screen style nested below it. Loading passes the chatView sub-object down to
 * that nested config, which in turn fills its input and message rows.
 */
using UnityEngine;
using ELVONO.UI.Config;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIGroupChatViewConfig
    {
        public UIImageConfig backgroundConfig;

        // Header
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;
        public UIButtonConfig settingsButton;
        /// <summary>
        /// The message area reuses the chat screen's config, so its own background starts white
        /// from that config's constructor, separate from this screen's backgroundConfig.
        /// </summary>
        public UIChatViewConfig chatView;

        public UIGroupChatViewConfig()
        {
            backgroundConfig = new UIImageConfig();

            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            settingsButton = new UIButtonConfig();

            chatView = new UIChatViewConfig();
        }

        /// <summary>
        /// Keys are read by field name. A theme key spelled any other way is skipped without
        /// notice, and that part keeps its default.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }

                if (jsonClass.HasKey("backButton"))
                {
                    backButton.LoadConfigration(jsonClass["backButton"].AsObject);
                }

                if (jsonClass.HasKey("settingsButton"))
                {
                    settingsButton.LoadConfigration(jsonClass["settingsButton"].AsObject);
                }


                if (jsonClass.HasKey("chatView"))
                {
                    chatView.LoadConfigration(jsonClass["chatView"].AsObject);
                }
            }
        }
    }

}
