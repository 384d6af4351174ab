/*
 * A window asking to remove a recipe card. OpenWindow fills it from a recipe item and shows it
 * with the removal cost. The remove button reports the item's Id through OnRemoveButtonClicked and
 * then closes the window. Block enables or disables both buttons together.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenCardDeleteRecipeView : MonoBehaviour
{
    [SerializeField]
    private UISprite _dishIcon;

    [SerializeField]
    private UILabel _recipeName;

    [SerializeField]
    private ButtonWithCost _removeButton;

    [SerializeField]
    private UIButton _closeButton;

    private KitchenRecipeItem _currentRecipe;

    private EventDelegate _onRemoveButtonClickedDelegate;

    private EventDelegate _onCloseButtonClickedDelegate;

    public event Action<long> OnRemoveButtonClicked;

    private void Awake()
    {
        // Each button's delegate is kept in its own field, which is passed by ref to
        // SetSingleButtonDelegate.
        KitchenDialogView.SetSingleButtonDelegate(_removeButton.onClick, ref _onRemoveButtonClickedDelegate, HandleOnRemoveButtonClicked);
        KitchenDialogView.SetSingleButtonDelegate(_closeButton.onClick, ref _onCloseButtonClickedDelegate, CloseWindow);
    }

    public void OpenWindow(KitchenRecipeItem recipe)
    {
        _currentRecipe = recipe;
        _recipeName.text = Localization.Get(recipe.KitchenRecipeType.Name);
        _dishIcon.SetSprite(recipe.KitchenRecipeType.PrefabForUIName);
        // The cost is read from the kitchen settings on every open, so the button shows the
        // current value.
        _removeButton.Cost = MonoSingleton<Toolbox>.Instance.AdminData.KitchenType.RemovingCardCost.Count;
        gameObject.SetActive(true);
    }

    private void CloseWindow()
    {
        // Clearing the item stops a later remove press from reporting an old Id.
        _currentRecipe = null;
        gameObject.SetActive(false);
    }

    private void HandleOnRemoveButtonClicked()
    {
        // With no open item or no listener nothing is reported, but the window still closes.
        if (_currentRecipe != null && OnRemoveButtonClicked != null)
        {
            OnRemoveButtonClicked(_currentRecipe.Id);
        }
        CloseWindow();
    }

    public void Block(bool shouldBeBlocked)
    {
        _removeButton.EnableButton(!shouldBeBlocked, true);
        _closeButton.EnableButton(!shouldBeBlocked, true);
    }
}
