/*
 * Describes one image style: a source name and a tint, white until LoadConfigration replaces both
 * from a JSON object.
 */
using ELVONO.FIZZJSON;
using UnityEngine;
using ELVONO.UI.Components;

namespace ELVONO.UI.Config
{
    public class UIImageConfig
    {
        public string source;

        public Color color;

        public UIImageConfig()
        {
            this.color = Color.white;
        }

        public void LoadConfigration(JSONClass json)
        {
            if (json != null)
            {
                // Because source is passed as an out argument, it is reassigned on each non-null
                // load, whether or not the key is present.
                Utils.ParseKey(json, "source", out this.source, this.GetType().Name);

                color = Utils.ParseColorFromJson(json, "color");
            }
        }
    }
}
