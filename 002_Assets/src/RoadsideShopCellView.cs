/*
 * Holds scene references to one cell's alternative sub-views: buy, empty, full, reward,
 * advertised, locked and friend reward. The drag-drop code finds this view from a dropped-on
 * object's parents.
 */
using Assets.Entities;
using UnityEngine;

public class RoadsideShopCellView : MonoBehaviour
{
    public GameObject BuyCell;

    public RoadsideShopDialogCellView EmptyCell;
    public RoadsideShopDialogCellView FullCell;
    public RoadsideShopDialogCellView RewardCell;
    public RoadsideShopDialogCellView WithAdvertCell;
    public RoadsideShopDialogCellView LockedCell;
    public RoadsideShopDialogCellView RewardCellFriend;
}
