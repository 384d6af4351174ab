/*
 * Holds the widget references for one cell sub-view: its icon, buttons, localized description,
 * cost and count labels, background, the point that flying rewards start from, and the pivot for
 * the buyer's avatar.
 */
using Assets.Entities;
using UnityEngine;

public class RoadsideShopDialogCellView : MonoBehaviour
{
    #region Common
    public UISprite Icon;
    public UIButton Button;
    public UIButton ConfirmationButton;
    public UILocalize Description;
    public UILabel Cost;
    public UILabel Count;
    [Header("Common")]
    public Transform PositionForFlying;
    public UISprite BackgroundForCell;
    #endregion

    #region Buyer data
    [Header("Buyer data")]
    public UIWidget UserAvatarPivot;
    #endregion
}
