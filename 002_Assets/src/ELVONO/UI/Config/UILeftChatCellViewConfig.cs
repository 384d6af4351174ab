/*
 * Styles the left-side chat bubble: the shared chat cell settings plus an avatar, a nickname label
 * and a translate button. Loading runs the base class first for the background, message and time
 * keys, then reads this class's three extra keys from the same JSON object.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UILeftChatCellViewConfig : UIChatCellViewConfig
    {
        public UIAvatarConfig          avatarConfig = new UIAvatarConfig();
        public UITextConfig            nickLabelConfig = new UITextConfig();
        public UIButtonConfig          translateButtonConfig = new UIButtonConfig();

        /// <summary>
        /// This body runs after the base class fields exist, so it can restyle the inherited
        /// background as a light grey bubble (248/255 ≈ 0.97 on each channel, alpha 1).
        /// </summary>
        public UILeftChatCellViewConfig()
        {
            backgroundImageConfig.source = "bubbleOtherChatCell";
            backgroundImageConfig.color = new Color(248.0f / 255,248.0f / 255,248.0f / 255);

            nickLabelConfig.font = "SourceSansPro-Regular";
            nickLabelConfig.fontSize = 30;
            nickLabelConfig.color = Color.black;

            // Fresh text and image configs replace whatever the button already held, so they start
            // from their own constructors' defaults; only the normal image gets a source, and the
            // pressed one gets only a gray tint.
            translateButtonConfig.textConfig = new UITextConfig();
            translateButtonConfig.normalImageConfig = new UIImageConfig();
            translateButtonConfig.pressedImageConfig = new UIImageConfig();
            translateButtonConfig.normalImageConfig.source = "translateToggle";
            translateButtonConfig.normalImageConfig.color = Color.white;
            translateButtonConfig.pressedImageConfig.color = Color.gray;
        }

        public override void LoadConfigration(JSONClass jsonClass)
        {
            base.LoadConfigration(jsonClass);

            if (jsonClass != null)
            {
                // avatar
                if (jsonClass.HasKey("avatarConfig"))
                {
                    avatarConfig.LoadConfigration(jsonClass["avatarConfig"].AsObject);
                }

                // nick
                if (jsonClass.HasKey("nickLabelConfig"))
                {
                    nickLabelConfig.LoadConfigration(jsonClass["nickLabelConfig"].AsObject);
                }
                
                // translate button
                if (jsonClass.HasKey("translateButtonConfig"))
                {
                    translateButtonConfig.LoadConfigration(jsonClass["translateButtonConfig"].AsObject);
                }
            }
        }
    }
}
