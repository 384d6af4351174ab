/*
 * Fills one market cell in the UI from a MarketCellItem with the lot icon, cost, item count, an
 * avatar for FriendItem, and a ribbon tinted by lot state. The last item passed is kept, so a
 * later call with no argument redraws the same lot. Click handlers on Button are cleared whenever
 * the component is disabled.
 */
using UnityEngine;

using Assets.Entities;
using Assets.NGUIUtils;
using Assets.GUIUtils;
using Assets.Common;

public class MarketCellDialogView : MonoBehaviour {
    public FriendableItem FriendItem;

    FriendAvatarController _friendController;

    [SerializeField]
    UIWidget FriendAvatarPivot;
    [SerializeField]
    UILabel CurrencyLabel;
    [SerializeField]
    UISprite ItemIcon;
    [SerializeField]
    UILabel ItemCount;
    [SerializeField]
    UISprite _ribbonSprite;

    [HideInInspector]
    public MarketCellItem CorrespondingMarketCellItem { get; private set; }

    /// <summary>
    /// Ribbon tints for reserved and sold lots; any other state stays white.
    /// </summary>
    static readonly Color _fullRibbonCollor = UnityColorExt.FromHex(default(Color), "7bad16ff");
    static readonly Color _soldRibbonCollor = UnityColorExt.FromHex(default(Color), "08b6b8ff");

    public void UpdateViewByItem(MarketCellItem marketCellItem = null)
    {
        if (marketCellItem != null)
        {
            CorrespondingMarketCellItem = marketCellItem;
        }

        // CorrespondingMarketCellItem must already be set, by this call or an earlier one.
        var marketItemVO = CorrespondingMarketCellItem.Lot;

        ItemIcon.SetSprite(marketItemVO.Item.ResourceType.PrefabForUIName);
        CurrencyLabel.text = marketItemVO.CostOfItem.Count.ToString();
        ItemCount.text = marketItemVO.Item.Count.ToString();

        // Each call builds and instantiates a new avatar controller in the pivot at the pivot's
        // depth.
        _friendController = new FriendAvatarController(FriendItem, FriendAvatarPivot.gameObject, new FriendAvatarController.SettingsData(
            parts: FriendAvatarController.PrefabType.SimpleLine,
            depth: FriendAvatarPivot.depth));
        _friendController.Instantiate();
        _friendController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(small: false, friends: true));
        var ribbonColor = Color.white;
        // Only this call's argument is checked, so calling with no argument sets the ribbon to
        // white.
        if (marketCellItem != null && marketCellItem.Lot != null && marketCellItem.Lot.State == RoadsideShopCellState.RESERVED)
        {
            ribbonColor = _fullRibbonCollor;
        }
        else if (marketCellItem != null && marketCellItem.Lot != null && marketCellItem.Lot.State == RoadsideShopCellState.SOLD)
        {
            ribbonColor = _soldRibbonCollor;
        }
        _ribbonSprite.color = ribbonColor;
    }

    public UIButton Button;

    void OnDisable()
    {
        Button.onClick.Clear();
    }
}
