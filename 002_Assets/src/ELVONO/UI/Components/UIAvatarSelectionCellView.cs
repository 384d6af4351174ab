/*
 * Wraps a UIAvatar as one selectable cell. SetAvatar always loads the thumbnail, and Select and
 * UnSelect recolor the image that the avatar's GetBorderImage returns. Presses of the Button on
 * this object are forwarded with the cell's avatar data.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Components;
using System;
using ELVONO.UI.Core;
using ELVONO.Models;
using ELVONO.UI.Config;

namespace ELVONO.UI.Components
{
///<summary >
/// Component to manage How the collectionview will work in case of Avatar Selection
///</summary >
public class UIAvatarSelectionCellView : UIComponent
{
    [SerializeField]
    protected UIAvatar avatar;
    /// <summary>
    /// Receives the avatar info last given to SetAvatar, which may be null, and this cell so the
    /// listener can change its selection.
    /// </summary>
    public Action<ELVONOAvatarInfo, UIAvatarSelectionCellView> OnAvatarTappedAction;

    ELVONOAvatarInfo avatarInfo;
    /// <summary>
    /// Channels are divided by 256, so 250 becomes about 0.977 and 242 about 0.945.
    /// </summary>
    Color selectedColor = new Color(250f/256f,45f/256f, 101f/256f);
    Color unSelectedColor = new Color(242f / 256f, 242f / 256f, 242f / 256f);

#region Public Methods
    /// <summary>
    /// set avatar data and show it on UI
    /// <param name="avatarInfo">avatar data.</param>
    /// </summary >
    public void SetAvatar(ELVONOAvatarInfo avatarInfo)
    {
        this.avatarInfo = avatarInfo;
        LoadUI();
    }
#endregion
    
#region Lifecycle
    private void OnEnable()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(OnAvatarClickEvent);
    }

    private void OnDisable()
    {
        gameObject.GetComponent<Button>().onClick.RemoveListener(OnAvatarClickEvent);
    }
#endregion

#region Private Methods
    void LoadUI()
    {
        // Only the thumbnail is requested, without priority. The UIAvatar handles the download,
        // the file read and the default image.
        avatar.LoadAvatar(avatarInfo, isThumb: true);
    }
#endregion

#region Callbacks
    public void OnAvatarClickEvent()
    {
        if (OnAvatarTappedAction != null)
        {
            // This is public so it can also be wired to an event in the Inspector. It does nothing
            // when no action is set.
            OnAvatarTappedAction(avatarInfo,this);
        }
    }
#endregion

#region Public Methods
    /// <summary>
    /// Use to set dynamic config, public API for design changes.
    /// Design Team can call this function from unity UI like Onclick()
    /// </summary>
    public void UpdateConfiguration(UIAvatarSelectionCellViewConfig config)
    {
        // If the avatar sits under this cell, this cell's Awake has turned off the avatar's
        // applyConfig. This call is then the only way it receives border settings.
        avatar.UpdateConfiguration(config.avatarConfig);
    }

	/// <summary>
	/// Marks the cell as selected.
	/// </summary>
	public void Select() {
        avatar.GetBorderImage().color = selectedColor;
    }

	/// <summary>
	/// Marks the cell as not selected.
	/// </summary>
	public void UnSelect() {
        avatar.GetBorderImage().color = unSelectedColor;
    }

    /// <summary>
    /// Apply the new selected style using configuration
    /// </summary>
    public void ApplySelectedConfiguration()
    {
    }

    /// <summary>
    /// Apply the new unselected style using configuration
    /// </summary>
    public void ApplyUnselectedConfiguration()
    {
    }

#endregion
    
}
}
