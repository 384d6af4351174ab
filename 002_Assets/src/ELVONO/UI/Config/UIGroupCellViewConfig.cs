/*
 * Holds the styling for one group list cell: a background image, an avatar, and three text labels
 * for the title, the last activity and its time. The constructor fills built-in defaults, and
 * LoadConfigration then overwrites only the parts whose keys appear in a theme JSON object, so a
 * partial theme keeps every other default. Each part parses its own sub-object, so this class only
 * routes keys to them.
 */
namespace ELVONO.UI.Config
{
    using ELVONO.FIZZJSON;
    using UnityEngine;
    using ELVONO.UI.Config;
    
    

    public class UIGroupCellViewConfig
    {
        public UIImageConfig                background;
        public UIAvatarConfig               avatar;
        public UITextConfig                 titleLabel;
        public UITextConfig                 lastActivityLabel;
        public UITextConfig                 lastActivityTimeLabel;

        /// <summary>
        /// All three labels are black and use one font family, stepping down in weight and size
        /// from title (30) to activity (25) to time (20); background and avatar keep their own
        /// constructors' defaults.
        /// </summary>
        public UIGroupCellViewConfig()
        {
            this.background = new UIImageConfig();

            this.avatar = new UIAvatarConfig();

            this.titleLabel = new UITextConfig();
            this.titleLabel.font = "SourceSansPro-Regular";
            this.titleLabel.fontSize = 30;
            this.titleLabel.color = Color.black;

            this.lastActivityLabel = new UITextConfig();
            this.lastActivityLabel.font = "SourceSansPro-Light";
            this.lastActivityLabel.fontSize = 25;
            this.lastActivityLabel.color = Color.black;

            this.lastActivityTimeLabel = new UITextConfig();
            this.lastActivityTimeLabel.font = "SourceSansPro-ExtraLight";
            this.lastActivityTimeLabel.fontSize = 20;
            this.lastActivityTimeLabel.color = Color.black;
        }

        public void LoadConfigration(JSONClass jsonClass)
        {
            // A null object leaves every default untouched, and keys are matched by exact name.
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("background") == true)
                {
                    this.background.LoadConfigration(jsonClass["background"].AsObject);
                }
                if(jsonClass.HasKey("avatar"))
                {
                    this.avatar.LoadConfigration(jsonClass["avatar"].AsObject);
                }
                if (jsonClass.HasKey("titleLabel") == true)
                {
                    this.titleLabel.LoadConfigration(jsonClass["titleLabel"].AsObject);
                }
                if (jsonClass.HasKey("lastActivityLabel") == true)
                {
                    this.lastActivityLabel.LoadConfigration(jsonClass["lastActivityLabel"].AsObject);
                }
                if (jsonClass.HasKey("lastActivityTimeLabel") == true)
                {
                    this.lastActivityTimeLabel.LoadConfigration(jsonClass["lastActivityTimeLabel"].AsObject);
                }
            }
        }
    }
}
