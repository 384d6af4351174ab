/*
 * Styles the chat input bar: its background, the text field and a send button. The constructor
 * gives the send button the sendButton image in both the normal and pressed states, with the same
 * blue tint. A theme object can then override any of the three parts by key.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;

    public class UIChatInputConfig
    {
        public UIImageConfig backgroundConfig = new UIImageConfig();

        public UIInputFieldConfig inputFieldConfig = new UIInputFieldConfig();

        public UIButtonConfig sendButtonConfig = new UIButtonConfig();

        public UIChatInputConfig()
        {
            this.sendButtonConfig.normalImageConfig.source = "sendButton";
            // Each channel is a byte value over 255: 40/255 ≈ 0.16, 139/255 ≈ 0.55, 252/255 ≈
            // 0.99, with alpha 1. These writes require UIButtonConfig's constructor to have
            // already created both image configs.
            this.sendButtonConfig.normalImageConfig.color = new Color((40.0f) / 255, 139.0f / 255, 252.0f / 255);

            this.sendButtonConfig.pressedImageConfig.source = "sendButton";
            this.sendButtonConfig.pressedImageConfig.color = new Color((40.0f) / 255, 139.0f / 255, 252.0f / 255);
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("backgroundConfig"))
                {
                    this.backgroundConfig.LoadConfigration(jsonClass["backgroundConfig"].AsObject);
                }

                if (jsonClass.HasKey("inputFieldConfig"))
                {
                    this.inputFieldConfig.LoadConfigration(jsonClass["inputFieldConfig"].AsObject);
                }

                if (jsonClass.HasKey("sendButtonConfig"))
                {
                    this.sendButtonConfig.LoadConfigration(jsonClass["sendButtonConfig"].AsObject);
                }
            }
        }
    }
}
