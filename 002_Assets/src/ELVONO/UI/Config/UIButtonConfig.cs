/*
 * Holds the styling of a button: one text style and three image styles for its normal, pressed and
 * disabled looks. LoadConfigration overlays these from a JSON object. It touches each part only
 * when its key is present, so absent keys and a null object keep the current values.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIButtonConfig
    {
        public UITextConfig textConfig = new UITextConfig();
        public UIImageConfig normalImageConfig = new UIImageConfig();
        public UIImageConfig pressedImageConfig = new UIImageConfig();
        public UIImageConfig disabledImageConfig = new UIImageConfig();

        public UIButtonConfig() { }

        /// <summary>
        /// Calling this again with another object layers the new values on top, because nothing is
        /// reset before loading.
        /// </summary>
        public void LoadConfigration(JSONClass json)
        {
            if (json != null)
            {

                if (json.HasKey("textConfig"))
                {
                    textConfig.LoadConfigration(json["textConfig"].AsObject);
                }

                if (json.HasKey("normalImageConfig"))
                {
                    normalImageConfig.LoadConfigration(json["normalImageConfig"].AsObject);
                }

                if (json.HasKey("pressedImageConfig"))
                {
                    pressedImageConfig.LoadConfigration(json["pressedImageConfig"].AsObject);
                }

                if (json.HasKey("disabledImageConfig"))
                {
                    disabledImageConfig.LoadConfigration(json["disabledImageConfig"].AsObject);
                }
            }
        }
    }
}
