/*
 * Describes one text style: font name, size and color. LoadConfigration sets font and size only
 * when their nodes are non-null. It reassigns color on every non-null load, so an object without a
 * color key still changes it.
 */
using ELVONO.FIZZJSON;
using UnityEngine;
using ELVONO.UI.Components;

namespace ELVONO.UI.Config
{
    public class UITextConfig
    {
        public string font;

        public int fontSize;

        public Color color;

        public UITextConfig() { }

        public void LoadConfigration(JSONClass json)
        {
            if (json != null)
            {
                if (json["font"] != null)
                    Utils.ParseKey(json, "font", out this.font, this.GetType().Name);

                if (json["fontSize"] != null)
                    Utils.ParseKey(json, "fontSize", out this.fontSize, this.GetType().Name);

                color = Utils.ParseColorFromJson(json, "color");
            }
        }
    }
}
