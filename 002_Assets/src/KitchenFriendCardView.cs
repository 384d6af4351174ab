/*
 * Shows one friend-help card for a recipe. The card finds the recipe cell that asked for help,
 * then shows either a call-for-help state with a give button and rewards, or a helped state with
 * the helper's avatar. The ingredient name, icon and have/need amount come from that cell's toll
 * and the player's resource count. Clicking give raises OnGiveButtonClicked with the recipe id and
 * cell number. Block toggles only the button collider while keeping its look.
 */
using System;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using Message;
using UnityEngine;

public class KitchenFriendCardView : MonoBehaviour
{
  public event Action<long, int> OnGiveButtonClicked;

  private EventDelegate _onGiveButtonClickedDelegate;
  [SerializeField]
  private GameObject _callState;
  [SerializeField]
  private GameObject _helpState;
  [SerializeField]
  private GameObject _CheckObject;
  [SerializeField]
  private UIButton _giveButton;
  private bool _giveButtonEnable;
  [SerializeField]
  private UISprite _ingredientIcon;
  [SerializeField]
  private UILabel _ingredientName;
  [SerializeField]
  private UILabel _experienceAmount;
  [SerializeField]
  private UILabel _goldAmount;
  public Transform ExperiencePivot;
  public Transform GoldPivot;
  [SerializeField]
  private UIWidget _helpedFriendAvatar;
  private FriendAvatarController _friendController;

  private void Start()
  {
    // Hands the give button's onClick list, the delegate field and the handler to the shared
    // helper, so clicks reach HandleOnGiveButtonClicked.
    KitchenDialogView.SetSingleButtonDelegate(_giveButton.onClick, ref _onGiveButtonClickedDelegate, HandleOnGiveButtonClicked);
  }

  private FriendableItem _helper;

  private Assets.Common.RequirementHaveOrHaveNotView _textFormat;
  private KitchenRecipeItem _currentRecipe;
  private bool _helped;
  private KitchenRecipeCellItem _cellItem;
  private KitchenRecipeCellType _cellType;

  public void SetView(KitchenRecipeItem recipe)
  {
    _currentRecipe = recipe;
    // Uses the first cell with CalledForHelp set. Its cell type is found by the matching
    // IngredientCells entry's Number. If no cell is flagged, _cellItem, _cellType and _helped keep
    // the values from an earlier call.
    for (int b = 0; b < recipe.CellItems.Count; b++)
    {
      if (recipe.CellItems[b].CalledForHelp)
      {
        _cellItem = recipe.CellItems[b];
        _cellType = recipe.KitchenRecipeType.GetCellTypeByNumber(recipe.IngredientCells[b].Number);

        if (recipe.CellItems[b].Helper == null)
        {
          _helped = false;
        }
        else
        {
          _helped = true;
          _helper = recipe.CellItems[b].Helper;
        }
        break;
      }
    }

    _callState.SetActive(!_helped);
    _helpState.SetActive(_helped);

    if (_helped)
    {
      // Any avatar from an earlier SetView is destroyed first, so repeated calls don't stack
      // avatars under the widget.
      if (_friendController != null)
      {
        _friendController.Destroy();
      }
      // The avatar's minimal sorting is set to the widget's depth, so it draws at the card's
      // depth.
      _friendController = new FriendAvatarController(_helper, _helpedFriendAvatar.gameObject,
                        new FriendAvatarController.SettingsData(prefabType: FriendAvatarController.PrefabType.SimpleLine, minimalSorting: _helpedFriendAvatar.depth));
      _friendController.Instantiate();
      _friendController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, false, false, false));
    }

    _ingredientName.text = Localization.Get(_cellType.Toll.ResourceType.Name, true);
    _ingredientIcon.SetSprite(_cellType.Toll.GetPrefabForUIName());

    // The player's current stock of the toll resource is compared with the count the cell needs.
    int resourceAmount = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(_cellType.Toll.ResourceType).Count;
    int requiredAmount = _cellType.Toll.Count;

    MakeAmountLabel(resourceAmount, requiredAmount);

    if (!_helped)
    {
      // The give button is enabled only when the player has enough. For example, having 3 of a
      // needed 5 disables it and shows it at alpha 0.5.
      SetStateGiveButton(resourceAmount >= requiredAmount);
      _CheckObject.SetActive(resourceAmount >= requiredAmount);


      // Only experience and money rewards are written, formatted with N0 group separators, for
      // example 1500 as "1,500". Other reward types are skipped.
      for (int i = 0; i < recipe.RewardForHelp.Count; i++)
      {
        if (recipe.RewardForHelp[i].ResourceType.GenesisType == ResourceSubtypes.EXPERIENCE_RESOURCE)
        {
          _experienceAmount.text = recipe.RewardForHelp[i].Count.ToString("N0");
        }
        else if (recipe.RewardForHelp[i].ResourceType.GenesisType == ResourceSubtypes.MONEY_RESOURCE)
        {
          _goldAmount.text = recipe.RewardForHelp[i].Count.ToString("N0");
        }
      }
    }
  }

  private void HandleOnGiveButtonClicked()
  {
    if (OnGiveButtonClicked != null)
    {
      OnGiveButtonClicked(_currentRecipe.Id, _cellItem.Number);
    }
  }

  /// <summary>
  /// The have/need formatter is a component on the same GameObject, fetched on first use and
  /// cached.
  /// </summary>
  private void MakeAmountLabel(int amountAvailableIngredient, int amountRequiredIngredients)
  {
    if (_textFormat == null)
    {
      _textFormat = GetComponent<Assets.Common.RequirementHaveOrHaveNotView>();
    }
    _textFormat.SetValue(amountAvailableIngredient, amountRequiredIngredients);
  }


  /// <summary>
  /// The collider controls whether the button can be clicked. With withSprite false, the alpha is
  /// left as it was.
  /// </summary>
  private void SetStateGiveButton(bool active, bool withSprite = true)
  {
    _giveButtonEnable = active;
    _giveButton.GetComponent<UnityEngine.BoxCollider2D>().enabled = active;
    if (withSprite)
    {
      if (active)
      {
        _giveButton.GetComponent<UIWidget>().alpha = 1.0f;
      }
      else
      {
        _giveButton.GetComponent<UIWidget>().alpha = 0.5f;
      }
    }
  }

  /// <summary>
  /// When the button is enabled and blocked, only the collider is turned off. The flag is then set
  /// back to true so that unblocking turns it on again. For example, Block(true) followed by
  /// Block(false) leaves the button clickable at alpha 1. In the other cases, the stored state is
  /// applied again along with its alpha.
  /// </summary>
  public void Block(bool shouldBeBlocked)
  {
    if (_giveButtonEnable && shouldBeBlocked)
    {
      SetStateGiveButton(!_giveButtonEnable, false);
      _giveButtonEnable = true;
    }
    else if (_giveButtonEnable && !shouldBeBlocked)
    {
      SetStateGiveButton(_giveButtonEnable);
    }
    else if (!_giveButtonEnable && shouldBeBlocked)
    {
      SetStateGiveButton(_giveButtonEnable);
    }
    else if (!_giveButtonEnable && !shouldBeBlocked)
    {
      SetStateGiveButton(_giveButtonEnable);
    }
  }

}
