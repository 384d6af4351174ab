/*
 * Shows the experimental recipes of the kitchen's current stage as a two-page book. The left page
 * lists them, and a click there shows that recipe on the right page. The right page's make button
 * is passed on through OnMakeRecipeClicked. UpdateView rebuilds the list and keeps the last chosen
 * recipe selected.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using UnityEngine;

public class KitchenBookOfRecipesView : MonoBehaviour
{
    [SerializeField]
    private KitchenLeftBookPageView _leftPage;

    [SerializeField]
    private KitchenRightBookPageView _rightPage;

    private KitchenRecipeType _selectedRecipe;

    public event Action<KitchenRecipeType> OnMakeRecipeClicked;

    private void Awake()
    {
        // Removing before adding keeps each handler subscribed at most once from here.
        _leftPage.OnRecipeItemClicked -= HandleOnRecipeItemClicked;
        _leftPage.OnRecipeItemClicked += HandleOnRecipeItemClicked;
        _rightPage.OnMakeRecipeClicked -= HandleOnMakeRecipeClicked;
        _rightPage.OnMakeRecipeClicked += HandleOnMakeRecipeClicked;
    }

    public void UpdateView()
    {
        Toolbox toolbox = MonoSingleton<Toolbox>.Instance;
        List<KitchenRecipeType> recipes = toolbox.AdminData.KitchenRecipeTypes.GetExperimentalRecipes(
            toolbox.DynamicData.KitchenItem.CurrentStageItem.KitchenStageType.Id);

        _leftPage.SetView(recipes);

        // The earlier choice is selected again only if the rebuilt list still contains it;
        // otherwise the first item is selected. An empty list selects nothing.
        if (_selectedRecipe != null && recipes.Contains(_selectedRecipe))
        {
            _leftPage.SelectRecipe(_selectedRecipe);
        }
        else if (recipes.Count > 0)
        {
            _leftPage.SelectRecipe(0, 0);
        }
    }

    private void HandleOnRecipeItemClicked(KitchenRecipeType recipe)
    {
        // Remembered so that the next UpdateView can select it again.
        _selectedRecipe = recipe;
        _rightPage.SetRecipeState(recipe);
    }

    private void HandleOnMakeRecipeClicked(KitchenRecipeType recipe)
    {
        if (OnMakeRecipeClicked != null)
        {
            OnMakeRecipeClicked(recipe);
        }
    }
}
