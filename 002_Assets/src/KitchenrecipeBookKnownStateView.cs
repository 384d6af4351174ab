/*
 * Known-recipe details: dish icon and localized name, one tab per required cell resource, and a
 * cook button shown only when the kitchen reports the dish can be made now. The recipe from the
 * last SetView is kept so a click can raise OnCookClicked with it.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenrecipeBookKnownStateView : MonoBehaviour
{
    public event Action<KitchenRecipeType> OnCookClicked;

    [SerializeField]
    private UISprite _dishIcon;

    [SerializeField]
    private List<KitchenRecipeBookRequiredResourceTabView> _tabs;

    [SerializeField]
    private UIButton _makeRecipeButton;

    [SerializeField]
    private UILocalize _dishName;

    private KitchenRecipeType _currentRecipe;

    private void Awake()
    {
        // Clearing first leaves this handler as the button's only click action.
        _makeRecipeButton.onClick.Clear();
        _makeRecipeButton.onClick.Add(new EventDelegate(HandleOnCookClicked));
    }

    public void SetView(KitchenRecipeType recipe)
    {
        _currentRecipe = recipe;

        // hide all
        foreach (KitchenRecipeBookRequiredResourceTabView tab in _tabs)
        {
            tab.gameObject.SetActive(false);
        }

        // show only for recipe
        for (int i = 0; i < recipe.CellTypes.Count; i++)
        {
            _tabs[i].gameObject.SetActive(true);
            _tabs[i].SetView(recipe.CellTypes[i].Toll);
        }

        // dish name
        _dishName.SetKey(recipe.Name);
        _dishIcon.SetSprite(recipe.PrefabForUIName);

        bool canMakeNow = Toolbox.Instance.DynamicData.KitchenItem.CanMakeDishByRecipe(recipe);
        _makeRecipeButton.gameObject.SetActive(canMakeNow);
    }

    private void HandleOnCookClicked()
    {
        if (OnCookClicked != null)
        {
            OnCookClicked.Invoke(_currentRecipe);
        }
    }
}
