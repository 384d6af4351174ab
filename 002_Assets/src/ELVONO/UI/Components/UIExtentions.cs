/*
 * Helpers the chat views call on their uGUI parts: applying a theme part to an image, a label or a
 * button, showing a button as usable or not, setting a label's localized text and clearing a
 * container.
 */
using ELVONO.UI.Config;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public static class UIExtentions
    {
        /// <summary>
        /// The image takes the theme's colour, and its sprite when the theme names one.
        /// </summary>
        public static void UpdateConfiguration(this Image image, UIImageConfig config)
        {
            if (image == null || config == null)
            {
                return;
            }
            image.color = config.color;
            if (!string.IsNullOrEmpty(config.source))
            {
                Sprite sprite = Utils.LoadSprite(config.source);
                if (sprite != null)
                {
                    image.sprite = sprite;
                }
            }
        }

        public static void UpdateConfiguration(this Text text, UITextConfig config)
        {
            if (text == null || config == null)
            {
                return;
            }
            if (config.fontSize > 0)
            {
                text.fontSize = config.fontSize;
            }
            text.color = config.color;
        }

        /// <summary>
        /// The button's image takes the normal image part, its label the text part.
        /// </summary>
        public static void UpdateConfiguration(this Button button, UIButtonConfig config)
        {
            if (button == null || config == null)
            {
                return;
            }
            button.GetComponent<Image>().UpdateConfiguration(config.normalImageConfig);
            button.GetComponentInChildren<Text>().UpdateConfiguration(config.textConfig);
        }

        /// <summary>
        /// Shows the button and lets it be pressed, or hides it.
        /// </summary>
        public static void IsActiveAndEnabled(this Button button, bool isActive)
        {
            button.gameObject.SetActive(isActive);
            button.interactable = isActive;
        }

        public static void SetLocalizedText(this Text text, string localizedText)
        {
            text.text = localizedText;
        }

        public static void DestroyChildren(this RectTransform container)
        {
            for (int i = container.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(container.GetChild(i).gameObject);
            }
        }
    }
}
