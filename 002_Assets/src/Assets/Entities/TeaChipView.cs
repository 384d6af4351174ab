/*
 * Draws a tea chip badge: a tinted background, a base sprite, and a number made of digit sprites
 * shown in either a one-digit or a two-digit layout. Fill sets the colour, description key and
 * digits, and optionally the widget depths; the value -1 means no item and shows a dedicated
 * sprite. Enable toggles the collider and dims the widget. The two context menu entries call Fill
 * for testing in the editor.
 */
using System;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class TeaChipView : MonoBehaviour
    {
        #region Attributes
        const string _digitSpriteNamePrefix = "tea_recipe_";

        [Header("Common")]
        [SerializeField]
        UIWidget _mainWidget;
        [SerializeField]
        UISprite _baseView;
        [SerializeField]
        UISprite _colorizingBackground;

        [Header("Objects")]
        [SerializeField]
        GameObject _oneDigitView;
        [SerializeField]
        GameObject _twoDigitsView;

        [Header("OneDigit")]
        [SerializeField]
        UISprite _oneDigit_0;
        [SerializeField]
        UISprite _side0;
        [SerializeField]
        UISprite _side1;

        [Header("TwoDigits")]
        [Tooltip("Numerating starts from end of number. Last digit has 0 index, next one in ascending order")]
        [SerializeField]
        UISprite _twoDigit_0;
        [SerializeField]
        UISprite _twoDigit_1;

        [Header("Additional")]
        [SerializeField]
        UILocalize _description;

        private Collider2D _collider;

        #endregion

        #region Methods
        public void Fill(int number, Color color, string descriptionKey, bool resortView = false)
        {
            // The collider is cached here, so calling Enable before the first Fill changes only
            // the alpha.
            _collider = GetComponent<Collider2D>();
            if(resortView)
            {
                // Depths are stacked from number: the background sits at number, the sides one
                // above, the base two above and all digit sprites three above. This keeps each
                // chip's layers over its background.
                _colorizingBackground.depth = number;
                _side0.depth = number + 1;
                _side1.depth = number + 1;
                _baseView.depth = number + 2;
                _oneDigit_0.depth = number + 3;
                _twoDigit_0.depth = number + 3;
                _twoDigit_1.depth = number + 3;
            }

            _colorizingBackground.color = color;
            if (_description != null && !string.IsNullOrEmpty(descriptionKey))
            {
                _description.SetKey(descriptionKey);
            }


            bool noItem = number == -1;
            // Accepted values are 1 to 99 and -1. Anything else, including 0, only logs a message
            // and leaves the digit sprites as they were, although colour, description and depth
            // have already been applied.
            if (number > 0 && number < 100 || noItem)
            {
                Boolean oneDigitView = number < 10 || noItem;
                _oneDigitView.SetActive(oneDigitView);
                _twoDigitsView.SetActive(!oneDigitView);

                if (oneDigitView)
                {
                    if (noItem)
                        _oneDigit_0.spriteName = "tea_recipe_no";
                    else
                        _oneDigit_0.spriteName = _digitSpriteNamePrefix + number;
                }
                else
                {
                    // The tooltip order applies: index 0 is the last digit, so 42 puts 2 on
                    // _twoDigit_0 and 4 on _twoDigit_1.
                    Int32 fisrtDigit = number % 10;
                    Int32 secondDigit = number / 10;

                    _twoDigit_0.spriteName = _digitSpriteNamePrefix + fisrtDigit;
                    _twoDigit_1.spriteName = _digitSpriteNamePrefix + secondDigit;
                }
            }
            else
            {
                SystemInformationController.Debug("Number " + number + " is out of allowed range (1,99)", false);
            }
        }

        [ContextMenu("Fill random")]
        public void SetRandom()
        {
            Fill(UnityEngine.Random.Range(1, 100), new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)), null);
        }

        [ContextMenu("Fill not selected")]
        public void SetNotSelected()
        {
            // Grey with full alpha, parsed from the hex string.
            Fill(-1, UnityColorExt.FromHex(new Color(), "999999ff"), null);
        }

        public void Enable(bool isEnabled)
        {
            if (_collider != null)
            {
                _collider.enabled = isEnabled;
            }
            _mainWidget.alpha = isEnabled ? 1f : 0.4f;
        }

        #endregion
    }
}
