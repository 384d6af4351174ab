/*
 * Base style for every chat bubble: a background image, message text and time text. Subclass
 * constructors restyle these inherited fields. Each subclass override calls this loader first, so
 * the three shared keys are applied before the subclass's own keys from the same JSON object.
 */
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
            // A null object leaves the current styles as they are.
            if (jsonClass != null)
            {
                // background
                if (jsonClass.HasKey("backgroundImageConfig"))
                {
                    this.backgroundImageConfig.LoadConfigration(jsonClass["backgroundImageConfig"].AsObject);
                }

                // message label
                if (jsonClass.HasKey("messageLabelConfig"))
                {
                    this.messageLabelConfig.LoadConfigration(jsonClass["messageLabelConfig"].AsObject);
                }

                // time label
                if (jsonClass.HasKey("timeLabelConfig"))
                {
                    this.timeLabelConfig.LoadConfigration(jsonClass["timeLabelConfig"].AsObject);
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
