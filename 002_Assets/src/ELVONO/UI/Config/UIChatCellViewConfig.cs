using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UIChatCellViewConfig
    {
        public UIImageConfig backgroundImageConfig = new UIImageConfig();

        public UITextConfig messageLabelConfig = new UITextConfig();

        public UITextConfig timeLabelConfig = new UITextConfig();

        public UIChatCellViewConfig()
        {
            messageLabelConfig.font = "SourceSansPro-Light";
            messageLabelConfig.fontSize = 30;
            messageLabelConfig.color = Color.black;

            timeLabelConfig.font = "SourceSansPro-ExtraLight";
            timeLabelConfig.fontSize = 15;
            timeLabelConfig.color = Color.black;
        }

        public virtual void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {

                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }

                if (jsonClass.HasKey("messageLabelConfig"))
                {
                    messageLabelConfig.LoadConfigration(jsonClass["messageLabelConfig"].AsObject);
                }

                if (jsonClass.HasKey("timeLabelConfig"))
                {
                    timeLabelConfig.LoadConfigration(jsonClass["timeLabelConfig"].AsObject);
                }
            }
        }
    }

    public class UIChatNotificationCellViewConfig : UIChatCellViewConfig
    {
        public UIChatNotificationCellViewConfig() : base()
        {
            backgroundImageConfig.source = "bubbleNotificationCell";
            backgroundImageConfig.color = new Color(210f / 255f, 240f / 255f, 250f / 255f);

            messageLabelConfig.font = "SourceSansPro-Light";
            messageLabelConfig.fontSize = 22;
            messageLabelConfig.color = Color.black;
        }

        public override void LoadConfigration(JSONClass jsonClass)
        {
            base.LoadConfigration(jsonClass);
        }
    }
}
