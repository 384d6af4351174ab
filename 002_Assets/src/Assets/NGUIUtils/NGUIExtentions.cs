/*
 * Extension helpers for common NGUI chores with sprites, buttons, labels and localization. Sprite
 * assignment goes through Toolbox's atlas lookup, and SetSprite falls back to a placeholder in the
 * default atlas. Enabling a button combines ColorizeButton's tinting with switching its 2D
 * collider, its scale tween and its button state. The remaining helpers copy or resize sprite
 * data, reapply localization keys and build one-shot delegates.
 */
using Assets.Entities;
using System;
using UnityEngine;

namespace Assets.NGUIUtils
{
    public static class NGUIExtentions
    {
        public static void StopDragging(this UIDragDropItem draggingItem)
        {
            // The whole dragged GameObject is destroyed through NGUITools.
            NGUITools.Destroy(draggingItem.gameObject);
        }

        public static void CopyData(this UISprite spriteCopyTo, UISprite spriteCopyFrom)
        {
            // Only the atlas, sprite name and size are copied; colour, depth and other widget
            // settings stay as they were.
            spriteCopyTo.atlas = spriteCopyFrom.atlas;
            spriteCopyTo.spriteName = spriteCopyFrom.spriteName;
            spriteCopyTo.width = spriteCopyFrom.width;
            spriteCopyTo.height = spriteCopyFrom.height;
        }
        /// <summary>
        /// A single call either completes a running typewriter effect at once or, if it is no
        /// longer active, runs the callback. The callback is not run in the same call that finishes
        /// the text.
        /// </summary>
        public static void FlyingTextOnLabel(TypewriterEffect label, Action callback = null)
        {
            if (label.isActive)
            {
                label.Finish();
            }
            else
            {
                if (callback != null)
                { 
                    callback();
                }
            }
        }

        public static void EnableButton(this UIButton button, bool isEnabled = true, bool isColorizing = true)
        {
            if (isColorizing)
            {
                // Enabled buttons get white; disabled ones get UnityColorExt.BlockedColor, whose
                // alpha ColorizeButton then applies to every child widget.
                button.ColorizeButton(isEnabled, Color.white, UnityColorExt.BlockedColor);
            }

            // Disabling the 2D collider keeps input from reaching the button; buttons without one
            // are skipped.
            Collider2D collider = button.GetComponent<Collider2D>();
            if (collider != null)
            {
                collider.enabled = isEnabled;
            }

            DoTweenButtonScale buttonScaler = button.GetComponent<DoTweenButtonScale>();
            if (buttonScaler != null)
            {
                buttonScaler.enabled = isEnabled;
            }

            // The second argument makes the state change apply instantly instead of tweening.
            button.SetState(isEnabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
        }

        public static void ColorizeButton(this UIButton button, bool isEnabled, Color enabledColor, Color disabledColor)
        {
            // Inactive children are included, so hidden parts already have the right alpha when
            // shown. Widgets receive only the alpha, while the full colour goes to the button's
            // state colours below.
            UIWidget[] widgets = button.GetComponentsInChildren<UIWidget>(true);
            if (widgets != null)
            {
                for (int i = 0; i < widgets.Length; ++i)
                {
                    widgets[i].alpha = (isEnabled ? enabledColor.a : disabledColor.a);
                }
            }

            // All four state colours get the same value, so hover and press look the same as the
            // resting state.
            button.defaultColor = isEnabled ? enabledColor : disabledColor;
            button.disabledColor = isEnabled ? enabledColor : disabledColor;
            button.hover = isEnabled ? enabledColor : disabledColor;
            button.pressed = isEnabled ? enabledColor : disabledColor;
            button.UpdateColor(true);
        }

        [Obsolete("Try use SetSprite instead")]
        public static bool TryToSetSpriteValue(this UISprite uiSprite, string spriteName)
        {
            // Returns false and leaves the sprite untouched when no atlas contains the name.
            UIAtlas atlas = Toolbox.Instance.FindNGUIAtlas(spriteName);
            if (atlas == null)
            {
                return false;
            }

            uiSprite.atlas = atlas;
            uiSprite.spriteName = spriteName;
            return true;
        }

        public static void SetKey(this UILocalize localize, string keyText)
        {
            localize.key = keyText;
            // Toggling enabled off and on runs the component's enable logic again, which reapplies
            // the text for the new key.
            localize.enabled = false;
            localize.enabled = true;
        }

        public static EventDelegate CreateOneShot(EventDelegate.Callback delegateToSet)
        {
            // oneShot makes NGUI drop the delegate after its first call.
            return new EventDelegate(delegateToSet) { oneShot = true };
        }

        public static void SetSprite(this UISprite uiSprite, string spriteName)
        {
            if (uiSprite == null)
            {
                return;
            }

            // There are three outcomes. If an atlas is found, the sprite is set. If no atlas is
            // found but the name is non-empty, a placeholder from the default atlas is shown, or a
            // debug message is logged when that atlas is missing too. If the name is empty or null
            // and no atlas matched, the sprite stays unchanged.
            UIAtlas atlas = Toolbox.Instance.FindNGUIAtlas(spriteName);
            if (atlas != null)
            {
                uiSprite.atlas = atlas;
                uiSprite.spriteName = spriteName;
            }
            else if(!string.IsNullOrEmpty(spriteName))
            {
                if (Toolbox.Instance.DefaultUIAtlas != null)
                {
                    uiSprite.atlas = Toolbox.Instance.DefaultUIAtlas;
                    uiSprite.spriteName = "tf____default";
                }
                else
                {
                    SystemInformationController.Debug("Atlas for sprite " + spriteName +
                                                  " not found and default atlas is not available. What the hell is going on here?", false);
                }
            }
        }
        /// <summary>
        /// растягивает спрайт на заданный размер
        /// </summary>
        /// <param name="sprite">спрайт</param>
        /// <param name="widget">размер</param>
        /// <param name="extraMultiplier">дополнительное смещение</param>
        public static void SetSpriteDimentionsToFitWidget(this UISprite sprite, UIWidget widget, float extraMultiplier = 1.0f)
        {
            // MakePixelPerfect first restores the sprite's native size, so the fit is computed
            // from the texture's real proportions.
            sprite.MakePixelPerfect();

            // The longer side is matched to the widget's size on the same axis, and both sides are
            // scaled by one factor to keep the aspect ratio. For example, a 200×100 sprite in a
            // widget 50 wide gives coeff = 50/200 = 0.25, so the sprite becomes 50×25. maxSide is
            // raised to 1 to avoid dividing by zero.
            bool horizontalFit = sprite.width >= sprite.height;
            int maxSide = Mathf.Max(sprite.width, sprite.height);
            if (maxSide == 0)
            {
                maxSide = 1;
            }
            float coeff = extraMultiplier * (horizontalFit ? widget.width : widget.height) / maxSide;

            sprite.width = Mathf.RoundToInt(sprite.width * coeff);
            sprite.height = Mathf.RoundToInt(sprite.height * coeff);
        }

        public static void SetButtonSprite(this UIButton button, string normalSprite, string hoverSprite = null, string pressedSprite = null, string disabledSprite = null)
        {
            button.normalSprite = normalSprite;
            // Null or empty state sprites fall back to normalSprite, so no button state is left
            // without a sprite.
            button.hoverSprite = !string.IsNullOrEmpty(hoverSprite) ? hoverSprite : normalSprite;
            button.pressedSprite = !string.IsNullOrEmpty(pressedSprite) ? pressedSprite : normalSprite;
            button.disabledSprite = !string.IsNullOrEmpty(disabledSprite) ? disabledSprite : normalSprite;
        }

        public static void SetSpriteColor(this UISprite sprite, Color color)
        {
            sprite.color = color;

            // When the sprite sits on a button, the button's default colour is set as well, so the
            // button's own tint matches the new colour.
            UIButton currentButton = sprite.GetComponent<UIButton>();

            if(currentButton != null)
            {
                currentButton.defaultColor = color;
            }
        }
    }
}
