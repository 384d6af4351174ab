/*
 * Displays a community emblem as three stacked sprites (background, border and icon). Each sprite
 * is chosen by an index into the key list of its id-to-sprite table from
 * Toolbox.Instance.AdminData. Tables and key lists are loaded lazily on first use and cached for
 * the component's lifetime. Setting an index property clamps it into range and swaps the sprite,
 * and the Id properties map the index back to the table key. SetIconView applies a stored
 * CommunityIconItem, or falls back to ResetToDefault, which shows the first entry of each table in
 * white.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CommunityIconView : MonoBehaviour
{
    public int CurrentBackgroundIdIndex
    {
        get
        {
            return _currentBackgroundIdIndex;
        }
        set
        {
            // Clamping keeps the index inside the key list, e.g. -1 becomes 0 and 9 in a 5-entry
            // table becomes 4.
            _currentBackgroundIdIndex = Mathf.Clamp(value, 0, _KeysBackground.Count - 1);
            _background.SetSprite(_TexturesBackground[_KeysBackground[_currentBackgroundIdIndex]]);
        }
    }

    public Color CurrentBackgroundColor
    {
        get
        {
            return _background.color;
        }
    }

    public Color CurrentBorderColor
    {
        get
        {
            return _border.color;
        }
    }

    public Color CurrentIconColor
    {
        get
        {
            return _icon.color;
        }
    }

    public int CurrentBorderIdIndex
    {
        get
        {
            return _currentBorderIdIndex;
        }
        set
        {
            _currentBorderIdIndex = Mathf.Clamp(value, 0, _KeysBorder.Count - 1);
            _border.SetSprite(_TexturesBorder[_KeysBorder[_currentBorderIdIndex]]);
        }
    }

    public int CurrentIconIdIndex
    {
        get
        {
            return _currentIconIdIndex;
        }
        set
        {
            _currentIconIdIndex = Mathf.Clamp(value, 0, _KeysIcon.Count - 1);
            _icon.SetSprite(_TexturesIcon[_KeysIcon[_currentIconIdIndex]]);
        }
    }

#pragma warning disable 0649
    [Header("NoCommunity")]
    [SerializeField]
    private GameObject _noCommunityObject;

    [Header("Normal")]
    [SerializeField]
    private GameObject _normalObject;
    [SerializeField]
    private UISprite _background;
    [SerializeField]
    private UISprite _border;
    [SerializeField]
    private UISprite _icon;
#pragma warning restore 0649

    private int _currentBackgroundIdIndex;
    private int _currentBorderIdIndex;
    private int _currentIconIdIndex;

    private Dictionary<int, string> _texturesBackground;
    private Dictionary<int, string> _texturesBorder;
    private Dictionary<int, string> _texturesIcon;

    /// <summary>
    /// Key lists fix index order as the dictionary's enumeration order at first use; later changes
    /// to a table do not reach the cached list.
    /// </summary>
    private List<int> _keysBackground;
    private List<int> _keysBorder;
    private List<int> _keysIcon;

    /// <summary>
    /// Cached on first access; this holds the AdminData dictionary reference itself.
    /// </summary>
    private Dictionary<int, string> _TexturesBackground
    {
        get
        {
            if (_texturesBackground == null)
            {
                _texturesBackground = Toolbox.Instance.AdminData.CommunityTexturesBackground;
            }
            return _texturesBackground;
        }
    }

    /// <summary>
    /// Texture id at the current background index, the value to store for this layer.
    /// </summary>
    public int CurrentBackgroundId
    {
        get
        {
            return _KeysBackground[CurrentBackgroundIdIndex];
        }
    }

    private Dictionary<int, string> _TexturesBorder
    {
        get
        {
            if (_texturesBorder == null)
            {
                _texturesBorder = Toolbox.Instance.AdminData.CommunityTexturesBorder;
            }
            return _texturesBorder;
        }
    }

    public int CurrentBorderId
    {
        get
        {
            return _KeysBorder[CurrentBorderIdIndex];
        }
    }

    private Dictionary<int, string> _TexturesIcon
    {
        get
        {
            if (_texturesIcon == null)
            {
                _texturesIcon = Toolbox.Instance.AdminData.CommunityTexturesIcon;
            }
            return _texturesIcon;
        }
    }

    public int CurrentIconId
    {
        get
        {
            return _KeysIcon[CurrentIconIdIndex];
        }
    }

    private List<int> _KeysBackground
    {
        get
        {
            if (_keysBackground == null)
            {
                _keysBackground = _TexturesBackground.Keys.ToList();
            }
            return _keysBackground;
        }
    }

    private List<int> _KeysBorder
    {
        get
        {
            if (_keysBorder == null)
            {
                _keysBorder = _TexturesBorder.Keys.ToList();
            }
            return _keysBorder;
        }
    }

    private List<int> _KeysIcon
    {
        get
        {
            if (_keysIcon == null)
            {
                _keysIcon = _TexturesIcon.Keys.ToList();
            }
            return _keysIcon;
        }
    }

    public void SetIconView(CommunityIconItem icon = null)
    {
        if (icon == null)
        {
            ResetToDefault();
            return;
        }
        // IndexOf returns -1 for an id missing from the keys, which the setter clamps to 0, so an
        // unknown texture shows the first entry.
        CurrentBackgroundIdIndex = _KeysBackground.IndexOf(icon.BackgroundTextureId);
        CurrentBorderIdIndex = _KeysBorder.IndexOf(icon.BorderTextureId);
        CurrentIconIdIndex = _KeysIcon.IndexOf(icon.IconTextureId);
        // Colors are set directly; only the sprite choices go through the index properties.
        _background.color = icon.BackgroundColor;
        _border.color = icon.BorderColor;
        _icon.color = icon.IconColor;
    }

    /// <summary>
    /// Index 0 in each key list and white on all three layers.
    /// </summary>
    public void ResetToDefault()
    {
        CurrentBackgroundIdIndex = 0;
        CurrentBorderIdIndex = 0;
        CurrentIconIdIndex = 0;
        var resultColor = Color.white;
        _background.color = resultColor;
        _border.color = resultColor;
        _icon.color = resultColor;
    }
}
