/*
 * Editor row for one part of a community emblem, chosen from one of three id-to-sprite tables in
 * Toolbox.Instance.AdminData: background, border or icon. SetView finds which table holds the
 * given id and shows its sprite, a position text such as 3/12 and the part's localized name. It
 * then applies a color by matching it against the swatch buttons. The arrows only raise
 * OnArrowClicked; GetIndexOf separately computes the neighbouring index in the current table with
 * wrap-around. Swatch clicks move the ring selector and recolor the icon at once, then raise
 * OnColorSelectorClicked.
 */
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class CommunityIconSelectionView : MonoBehaviour
{
    public event Action<bool> OnArrowClicked;
    public event Action<UIButton> OnColorSelectorClicked;

    public int IconId { get; private set; }

    /// <summary>
    /// Null when SetView got an id found in none of the tables.
    /// </summary>
    public string IconSpriteName { get; private set;}
    public Color Color
    {
        get 
        { 
            return _icon.color;
        }
    }

    /// <summary>
    /// Position of IconId in the current table's enumeration order; it keeps its old value when
    /// SetView gets an id with no sprite.
    /// </summary>
    public int CurrentIndex { get; private set; }


#pragma warning disable 0649
    [SerializeField]
    private UIButton _left;
    [SerializeField]
    private UIButton _right;

    [SerializeField]
    private UISprite _icon;

    [SerializeField]
    private UIButton[] _colorButtons;

    [SerializeField]
    private Transform CircleSelector;

    [SerializeField]
    private UILabel _indexOfCount;

    [SerializeField]
    private UILocalize _partName;
#pragma warning restore 0649

    /// <summary>
    /// Table picked by the last SetView or SetDefaultView; its enumeration order defines the
    /// indexes and the shown count.
    /// </summary>
    private Dictionary<int, string> _dict;

    private static string _bgFrameName = "Air_Temple_Community_Edit_Item_Label_BG"; 
    private static string _borderFrameName = "Air_Temple_Community_Edit_Item_Label_Border"; 
    private static string _iconFrameName = "Air_Temple_Community_Edit_Item_Label_Icon"; 

    private void Awake()
    {
        if (_colorButtons != null)
        {
            for (int i = 0; i < _colorButtons.Length; i++)
            {
                var colorBtn = _colorButtons[i];
                // Pressed, hover and disabled tints all equal the swatch's own color, and its
                // tween is removed, so a swatch keeps its color in every button state.
                colorBtn.pressed = colorBtn.hover = colorBtn.disabledColor = colorBtn.GetComponent<UISprite>().color;
                colorBtn.tweenTarget = null;
                var tweenColor = colorBtn.GetComponent<TweenColor>();
                if (tweenColor != null)
                {
                    Destroy(tweenColor);
                }

                colorBtn.onClick.Clear();

                // Each click handler passes its own swatch button to the selector handler.
                var close = colorBtn;
                colorBtn.onClick.Add(new EventDelegate(() => { HandleOnColorSelectorClicked(close); }));
            }
        }

        _left.onClick.Clear();
        _left.onClick.Add(new EventDelegate(HandleOnLeftArrowClicked));

        _right.onClick.Clear();
        _right.onClick.Add(new EventDelegate(HandleOnRightArrowClicked));
    }

    public void SetView(int iconSpriteId, Color color)
    { 
        // Lookup order is background, then border, then icon, and the first table containing the
        // id wins and also decides the part name key. For example, an id absent from background
        // and border but present in icon uses the icon table and _iconFrameName. An id found
        // nowhere also ends on the icon table.
        string frameName = null;
            _dict = Toolbox.Instance.AdminData.CommunityTexturesBackground;
            frameName = _bgFrameName;

            string spriteName = null;
            if (!_dict.TryGetValue(iconSpriteId, out spriteName))
            {
                _dict = Toolbox.Instance.AdminData.CommunityTexturesBorder;
                frameName = _borderFrameName;

                if (!_dict.TryGetValue(iconSpriteId, out spriteName))
                {
                    _dict = Toolbox.Instance.AdminData.CommunityTexturesIcon;
                    frameName = _iconFrameName;

                    _dict.TryGetValue(iconSpriteId, out spriteName);
                }
            }

            IconId = iconSpriteId;
            IconSpriteName = spriteName;

            if (!string.IsNullOrEmpty(spriteName))
            {
                _icon.SetSprite(spriteName);
                CurrentIndex = GetIndexOfDictionaryKey(iconSpriteId, _dict);
            }

            // Shows a 1-based position, e.g. index 2 in a 5-entry table reads 3/5.
            _indexOfCount.text = CurrentIndex + 1 + "/" + _dict.Count;
            _partName.SetKey(frameName);
            SetColor(color);
    }

    /// <summary>
    /// Types 1, 2 and 3 pick the background, border and icon table and show its first entry in
    /// white. Any other value keeps the previously set table, and with none set it only logs.
    /// ElementAt(0) throws if the chosen table is empty.
    /// </summary>
    public void SetDefaultView(int selectorType)
    {
        switch (selectorType)
        {
            case 1:
                _dict = Toolbox.Instance.AdminData.CommunityTexturesBackground;
                break;

            case 2:
                _dict = Toolbox.Instance.AdminData.CommunityTexturesBorder;
                break;

            case 3:
                _dict = Toolbox.Instance.AdminData.CommunityTexturesIcon;
                break;
        }

        if (_dict != null)
        {
            SetView(_dict.ElementAt(0).Key, Color.white);
        }
        else
        {
            SystemInformationController.Debug("No Community Icon selector tectures dictionary found");
        }
    }

    /// <summary>
    /// Counts entries in enumeration order until the key matches. A missing key returns Count - 1
    /// because the counter keeps advancing, and only an empty dictionary yields -1.
    /// </summary>
    private int GetIndexOfDictionaryKey(int key, Dictionary<int, string> dict)
    {
        int result = -1;
        foreach (var kvp in dict)
        {
            ++result;
            if (kvp.Key == key)
            {
                return result;
            }
        }

        return result;
    }

    /// <summary>
    /// left = true steps back and false steps forward, wrapping at both ends: in a 4-entry table,
    /// index 0 going left gives 3 and index 3 going right gives 0. Returns -1 while no table is
    /// set.
    /// </summary>
    public int GetIndexOf(bool left)
    {
        if (_dict == null)
        {
            SystemInformationController.Debug(_dict + " is not set yet");
            return -1;
        }

        var result = GetIndexOfDictionaryKey(IconId, _dict);

        if (result == -1) // Should never happen
        {
            result = 0;
            SystemInformationController.Debug("No KVP in background sprites for Id: " + IconId);
        }
        else if (result == 0 && left)
        {
            result = _dict.Count - 1; // Last
        }
        else if (!left && result == _dict.Count - 1)
        {
            result = 0;
        }
        else
        {
            result += left ? -1 : 1;
        }

        return result;
    }

    /// <summary>
    /// Dims the root sprite (0.35 alpha by default) and toggles every 2D collider below it,
    /// inactive ones included, so a blocked row takes no clicks.
    /// </summary>
    public void Block(bool shouldBeBlocked, float disabledAlpha = 0.35f)
    {
        var alpha = shouldBeBlocked ? disabledAlpha : 1;
        GetComponent<UISprite>().alpha = alpha;

        var colliders = gameObject.GetComponentsInChildren<Collider2D>(true);
        if (colliders != null)
        {
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].enabled = !shouldBeBlocked;
            }
        }
    }

    private void SetColor(Color color)
    {
        // When the color matches no swatch, the ring is hidden and the icon keeps its current
        // color.
        var button = GetColorPickerButtonByColor(color);
        CircleSelector.gameObject.SetActive(button != null);

        if (button != null)
        {
            // Parenting the ring to the swatch centers it there, and one depth above the swatch
            // draws it on top.
            CircleSelector.parent = button.transform;
            CircleSelector.localPosition = Vector3.zero;
            _icon.color = color;
            CircleSelector.GetComponent<UISprite>().depth = (button.GetComponent<UISprite>().depth + 1);
        }
    }

    /// <summary>
    /// This overload takes the color straight from the swatch sprite, so no matching is needed.
    /// </summary>
    private void SetColor(UIButton button)
    {
        CircleSelector.gameObject.SetActive(button != null);

        if (button != null)
        {
            CircleSelector.parent = button.transform;
            CircleSelector.localPosition = Vector3.zero;
            var sprite = button.GetComponent<UISprite>();
            _icon.color = sprite.color;
            CircleSelector.GetComponent<UISprite>().depth = (sprite.depth + 1);
        }
    }

    private UIButton GetColorPickerButtonByColor(Color color)
    {
        for (int i = 0; i < _colorButtons.Length; i++)
        {
            var buttonColor = _colorButtons[i].GetComponent<UISprite>().color;
            if (AlmostEqual(buttonColor.r, color.r, 1000) &&
                AlmostEqual(buttonColor.g, color.g, 1000) &&
                AlmostEqual(buttonColor.b, color.b, 1000))
            {
                return _colorButtons[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Compares the floors of the scaled values. With 1000, 0.5004 and 0.5009 both give 500 and
    /// match, while 0.4999 and 0.5001 give 499 and 500 and differ.
    /// </summary>
    private bool AlmostEqual(float a, float b, int afterAsteriscNums)
    {
        return Mathf.FloorToInt(a * afterAsteriscNums) == Mathf.FloorToInt(b * afterAsteriscNums);
    }

    private void HandleOnLeftArrowClicked()
    {
        if (OnArrowClicked != null)
        {
            OnArrowClicked(true);
        }
    }

    private void HandleOnRightArrowClicked()
    {
        if (OnArrowClicked != null)
        {
            OnArrowClicked(false);
        }
    }

    private void HandleOnColorSelectorClicked(UIButton button)
    {
        SetColor(button);

        if (OnColorSelectorClicked != null)
        {
            OnColorSelectorClicked(button);
        }
    }
}
