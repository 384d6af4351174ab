/*
 * Styles the right-side chat bubble: the shared chat cell settings plus a delivery status image.
 * The constructor recolours the inherited bubble and turns both the message and time text white.
 * Loading applies the base keys first, then deliveryStatusImageConfig.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UIRightChatCellViewConfig : UIChatCellViewConfig
    {
        public UIImageConfig       deliveryStatusImageConfig = new UIImageConfig();

        public UIRightChatCellViewConfig()
        {
            backgroundImageConfig.source = "bubbleOwnChatCell";
            backgroundImageConfig.color = new Color(0.0f, 172.0f / 255,195.0f / 256);

            messageLabelConfig.color = Color.white;

            timeLabelConfig.color = Color.white;

            // The status image starts as the white deliveredState image, and a theme can replace
            // it.
            deliveryStatusImageConfig.source = "deliveredState";
            deliveryStatusImageConfig.color = Color.white;
        }

        public override void LoadConfigration(JSONClass jsonClass)
        {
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
