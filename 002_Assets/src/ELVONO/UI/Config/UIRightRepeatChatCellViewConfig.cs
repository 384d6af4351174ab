/*
 * Styles the repeat variant of the right-side chat bubble, which matches UIRightChatCellViewConfig
 * except for its bubble image source. Both labels default to white on the tinted bubble.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;

    public class UIRightRepeatChatCellViewConfig : UIChatCellViewConfig
    {
        public UIImageConfig       deliveryStatusImageConfig = new UIImageConfig();

        public UIRightRepeatChatCellViewConfig()
        {
            backgroundImageConfig.source = "bubbleOwnRepeatChatCell";
            backgroundImageConfig.color = new Color(0.0f, 172.0f / 255,195.0f / 256);

            messageLabelConfig.color = Color.white;

            timeLabelConfig.color = Color.white;

            deliveryStatusImageConfig.source = "deliveredState";
            deliveryStatusImageConfig.color = Color.white;
        }

        public override void LoadConfigration(JSONClass jsonClass)
        {
            // The base keys are read first, so this class only adds the delivery status key on top
            // of them.
            base.LoadConfigration(jsonClass);

            if (jsonClass != null)
            {
                // delivery status
                if (jsonClass.HasKey("deliveryStatusImageConfig"))
                {
                    deliveryStatusImageConfig.LoadConfigration(jsonClass["deliveryStatusImageConfig"].AsObject);
                }
            }
        }
    }
}
