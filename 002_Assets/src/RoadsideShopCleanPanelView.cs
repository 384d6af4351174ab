/*
 * Shows the panel for a cell whose item is up for sale. The panel lists the item's sprite,
 * description, count and coin price, and the fee charged to take the item back.
 */
using Assets.NGUIUtils;
using Assets.Entities;
using UnityEngine;

public class RoadsideShopCleanPanelView : MonoBehaviour
{
    public UIButton CloseButton;
    public UIButton CleanButton;

    public UISprite ItemSprite;
    public UILabel Count;
    public UILabel Cost;
    public UILocalize Description;

    public UILabel CleanCost;

    public void UpdateView(RoadsideShopCellItem cellItem, bool updateJustActiveStateOfSubpanels = false)
        {
            bool isAdver = cellItem.IsAdvertising;
            bool canAdver = cellItem.CanAdvertiseRightNow;
            // With updateJustActiveStateOfSubpanels set, the method returns before any label or
            // sprite is touched.
            if (updateJustActiveStateOfSubpanels)
            {
                return;
            }

            // These lines read cellItem.CostOfItem and cellItem.Item, so the cell must hold an
            // item. The clean cost shown is the return fee from the shared shop type.
            Cost.text = cellItem.CostOfItem.Count.ToString();
            Count.text = "x" + cellItem.Item.Count;
            Description.SetKey(cellItem.Item.ResourceType.Name);
            ItemSprite.SetSprite(cellItem.Item.ResourceType.PrefabForUIName);
            CleanCost.text = Toolbox.Instance.AdminData.RoadsideShopType.CostReturnResources.Count.ToString();
        }
}
