/*
 * Defines search screen styling: page background, top bar background, title text, back and done
 * buttons and an input field. The constructor creates every part with its type's defaults.
 * LoadConfigration overlays each part from the key of the same name when present and leaves the
 * rest as they were.
 */
using UnityEngine;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UISearchViewConfig
    {
        public UIImageConfig backgroundImage;
        public UIImageConfig topBarBackground;
        public UITextConfig titleLabel;
        public UIButtonConfig backButton;
        public UIButtonConfig doneButton;
        public UIInputFieldConfig inputField;

        public UISearchViewConfig()
        {
            backgroundImage = new UIImageConfig();
            // Both images start white, as UIImageConfig sets, and have no source until JSON
            // provides one.
            topBarBackground = new UIImageConfig();
            // The title text has no defaults of its own: it keeps a null font, size 0 and a zero
            // color until loaded.
            titleLabel = new UITextConfig();
            backButton = new UIButtonConfig();
            doneButton = new UIButtonConfig();
            inputField = new UIInputFieldConfig();
        }

        public void LoadConfigration(JSONClass json)
        {
            if (json != null)
            {

                if (json.HasKey("backgroundImage"))
                {
                    backgroundImage.LoadConfigration(json["backgroundImage"].AsObject);
                }

                if (json.HasKey("topBarBackground"))
                {
                    topBarBackground.LoadConfigration(json["topBarBackground"].AsObject);
                }

                if (json.HasKey("titleLabel"))
                {
                    titleLabel.LoadConfigration(json["titleLabel"].AsObject);
                }

                if (json.HasKey("backButton"))
                {
                    backButton.LoadConfigration(json["backButton"].AsObject);
                }

                if (json.HasKey("doneButton"))
                {
                    doneButton.LoadConfigration(json["doneButton"].AsObject);
                }

                // The input field's nested object may carry backgroundConfig and textConfig keys.
                if (json.HasKey("inputField"))
                {
                    inputField.LoadConfigration(json["inputField"].AsObject);
                }
            }
        }
    }
}
