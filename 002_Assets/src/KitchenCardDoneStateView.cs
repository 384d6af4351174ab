/*
 * The card face of a finished recipe. SetView shows its difficulty stars, its dish icon and the
 * energy the dish is worth. The collect button reports the item's Id through
 * OnCollectButtonClicked. DishIcon exposes the icon sprite to other code.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenCardDoneStateView : MonoBehaviour
{
    [SerializeField]
    private UISprite _dishIcon;

    [SerializeField]
    private UILabel _energyRewardAmount;

    [SerializeField]
    private UIButton _collectButton;

    [SerializeField]
    private KitchenStarsView _stars;

    private KitchenRecipeItem _currentRecipe;

    private EventDelegate _onCollectButtonClickedDelegate;

    public event Action<long> OnCollectButtonClicked;

    public UISprite DishIcon
    {
        get { return _dishIcon; }
    }

    private void Awake()
    {
        KitchenDialogView.SetSingleButtonDelegate(_collectButton.onClick, ref _onCollectButtonClickedDelegate, HandleOnCollectButtonClicked);
    }

    public void SetView(KitchenRecipeItem recipe)
    {
        _currentRecipe = recipe;
        _stars.SetStarsActive(recipe.KitchenRecipeType.Difficulty);
        _dishIcon.SetSprite(recipe.KitchenRecipeType.PrefabForUIName);

        // Only the first reward of the dish subtype counts, and its resource's BasicWorth is the
        // number shown. With no such reward the label is left blank.
        Requirement dish = KitchenRecipeType.FindFirstRewardByAnySubtype(recipe.KitchenRecipeType.Reward, ResourceSubtypes.KITCHEN_DISH);
        _energyRewardAmount.text = dish != null ? dish.ResourceType.BasicWorth.ToString() : string.Empty;
    }

    private void HandleOnCollectButtonClicked()
    {
        // Before any SetView, or with no listener, a press does nothing; the view itself stays as
        // it is.
        if (_currentRecipe != null && OnCollectButtonClicked != null)
        {
            OnCollectButtonClicked(_currentRecipe.Id);
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _collectButton.EnableButton(!shouldBeBlocked, true);
    }
}
