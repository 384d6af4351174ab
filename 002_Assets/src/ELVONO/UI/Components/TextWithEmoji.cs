/*
 * A chat label. Emoji in the text are shown as the characters they are; UpdateConfiguration takes
 * the label's size and colour from the theme.
 */
using ELVONO.UI.Config;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class TextWithEmoji : Text
    {
        public void UpdateConfiguration(UITextConfig config)
        {
            if (config == null)
            {
                return;
            }
            if (config.fontSize > 0)
            {
                fontSize = config.fontSize;
            }
            color = config.color;
        }
    }
}
