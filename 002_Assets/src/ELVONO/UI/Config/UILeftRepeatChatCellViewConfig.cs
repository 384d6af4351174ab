/*
 * Styles the repeat variant of the left-side chat bubble. It has the same light grey tint as
 * UILeftChatCellViewConfig but its own bubble image, and it carries no avatar or nickname
 * settings, only a translate button. Loading reads the shared chat cell keys first, then
 * translateButtonConfig.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;

    public class UILeftRepeatChatCellViewConfig : UIChatCellViewConfig
    {
        public UIButtonConfig       translateButtonConfig = new UIButtonConfig();

        public UILeftRepeatChatCellViewConfig()
        {
            backgroundImageConfig.source = "bubbleOtherRepeatChatCell";
            backgroundImageConfig.color = new Color(248.0f / 255,248.0f / 255,248.0f / 255);

            // Fresh text and image configs replace the button's own, so without a
            // translateButtonConfig key the button uses these values on top of those configs'
            // defaults.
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
                if (jsonClass.HasKey("translateButtonConfig"))
                {
                    translateButtonConfig.LoadConfigration(jsonClass["translateButtonConfig"].AsObject);
                }
            }
        }
    }
}
