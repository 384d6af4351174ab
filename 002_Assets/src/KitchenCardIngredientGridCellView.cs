/*
 * An ingredient cell of a recipe card that can involve a helping friend. SetView stores the cell
 * item and checks whether a helper has given the ingredient. That decides the amounts shown, the
 * check mark, which of the help, waiting and thank controls appear, and whether a helper avatar is
 * built. The help and thank buttons report the cell's Number through their events. Block enables
 * or disables both buttons.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenCardIngredientGridCellView : MonoBehaviour
{
    [SerializeField]
    private Transform _anchorTop;

    [SerializeField]
    private Transform _anchorBottom;

    [SerializeField]
    private Transform _ingredientCell;

    [SerializeField]
    private UISprite _ingredientIcon;

    [SerializeField]
    private UIButton _helpButton;

    [SerializeField]
    private UIButton _thankButton;

    [SerializeField]
    private GameObject _waitingForHelpState;

    [SerializeField]
    private UIWidget _helperAvatar;

    [SerializeField]
    private GameObject _check;

    private FriendAvatarController _friendController;

    private KitchenRecipeCellItem _cellItem;

    private Assets.Common.RequirementHaveOrHaveNotView _textFormat;

    private EventDelegate _onHelpButtonClickedDelegate;

    private EventDelegate _onThankButtonClickedDelegate;

    public event Action<int> OnHelpButtonClicked;

    public event Action<int> OnThankButtonClicked;

    private void Awake()
    {
        KitchenDialogView.SetSingleButtonDelegate(_helpButton.onClick, ref _onHelpButtonClickedDelegate, HandleOnHelpButtonClicked);
        KitchenDialogView.SetSingleButtonDelegate(_thankButton.onClick, ref _onThankButtonClickedDelegate, HandleOnThankButtonClicked);
    }

    public void SetPositionByIndex(int index)
    {
        // Odd indices go to the top anchor and even ones to the bottom, so neighbouring cells
        // alternate: index 0 bottom, 1 top, 2 bottom.
        _ingredientCell.localPosition = index % 2 != 0 ? _anchorTop.localPosition : _anchorBottom.localPosition;
    }

    public void SetView(KitchenRecipeCellItem cellItem, KitchenRecipeCellType cellType, bool canCallForHelp)
    {
        _cellItem = cellItem;

        _ingredientIcon.SetSprite(cellType.Toll.GetPrefabForUIName());

        // A non-null Helper counts as the ingredient having been given.
        bool helped = cellItem.Helper != null;
        int haveCount = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(cellType.Toll.ResourceType).Count;
        int needCount = cellType.Toll.Count;

        if (_textFormat == null)
        {
            _textFormat = GetComponent<Assets.Common.RequirementHaveOrHaveNotView>();
        }
        // Once helped, the label shows the need as met whatever the player holds. For example,
        // need 4 and have 1 shows 4 against 4.
        _textFormat.SetValue(helped ? needCount : haveCount, needCount);
        _check.SetActive(helped || haveCount >= needCount);

        // The help button needs the caller's permission and no help asked or received yet. After
        // asking, the waiting state replaces it until a helper is set. Then the thank button shows
        // until ThankedForHelp is set.
        _helpButton.gameObject.SetActive(canCallForHelp && !helped && !cellItem.CalledForHelp);
        _waitingForHelpState.SetActive(!helped && cellItem.CalledForHelp);
        _thankButton.gameObject.SetActive(helped && !cellItem.ThankedForHelp);

        // The previous avatar controller is destroyed on every SetView before a new one may be
        // made, so at most one is held.
        if (_friendController != null)
        {
            _friendController.Destroy();
            _friendController = null;
        }
        _helperAvatar.gameObject.SetActive(helped);
        if (helped)
        {
            _friendController = new FriendAvatarController(cellItem.Helper, _helperAvatar.gameObject,
                new FriendAvatarController.SettingsData(prefabType: FriendAvatarController.PrefabType.SimpleLine));
            _friendController.Instantiate();
            // All four part flags are passed as false.
            _friendController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, false, false, false));
        }
    }

    private void HandleOnHelpButtonClicked()
    {
        if (_cellItem != null && OnHelpButtonClicked != null)
        {
            // Reports the cell item's Number, not this view's position index.
            OnHelpButtonClicked(_cellItem.Number);
        }
    }

    private void HandleOnThankButtonClicked()
    {
        if (_cellItem != null && OnThankButtonClicked != null)
        {
            OnThankButtonClicked(_cellItem.Number);
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _helpButton.EnableButton(!shouldBeBlocked, true);
        _thankButton.EnableButton(!shouldBeBlocked, true);
    }
}
