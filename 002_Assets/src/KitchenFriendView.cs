/*
 * Fills the friends tab: one card per recipe of the day that asked for help, a localized
 * "opened/total" recipe counter, and a bottom row of ingredient elements. Cards and elements are
 * child components of two UIGrids, gathered lazily including inactive ones, and are reused by
 * toggling them on or off. After each change the grid is told to reposition, so only the visible
 * children are laid out. Block forwards to each card.
 */
using Assets.Entities;
using System.Collections.Generic;
using UnityEngine;

public class KitchenFriendView : MonoBehaviour
{
  private KitchenFriendCardView[] _recipeCards;
  [SerializeField]
  private UIGrid _recipeCardsGrid;
  [SerializeField]
  private UIGrid _ingredientsGrid;
  private List<KitchenIngredientListElementView> _ingredients;
  [SerializeField]
  private UILabel _dailyTimerLabel;
  [SerializeField]
  private UILabel _countAvailableRecipes;

  private int _openedRecipes;
  private int _totalRecipes;

  public KitchenFriendCardView[] RecipeCards
  {
    get
    {
      // Gathered again while the array is null or empty, including inactive children.
      if (_recipeCards == null || _recipeCards.Length == 0)
      {
        _recipeCards = _recipeCardsGrid.GetComponentsInChildren<KitchenFriendCardView>(true);
      }
      return _recipeCards;
    }
  }

  public void SetView(List<KitchenRecipeItem> recipeOfTheDayItems)
  {
    if (_recipeCards == null)
    {
      _recipeCards = _recipeCardsGrid.GetComponentsInChildren<KitchenFriendCardView>(true);
    }

    KitchenItem kitchenItem = MonoSingleton<Toolbox>.Instance.DynamicData.KitchenItem;

    // The opened count is the player's opened recipe type ids. The total is the number of
    // experimental recipes for the current stage. For example, 4 and 10 are inserted as " 4/10".
    _openedRecipes = MonoSingleton<Toolbox>.Instance.DynamicData.KitchenItem.OpenedRecipeTypeIds.Count;
    _totalRecipes = MonoSingleton<Toolbox>.Instance.AdminData.KitchenRecipeTypes.GetExperimentalRecipes(MonoSingleton<Toolbox>.Instance.DynamicData.KitchenItem.CurrentStageItem.TypeId).Count;

    _countAvailableRecipes.text = string.Format(Localization.Get("Kitchen_ui_text_friends_recipe", true), " " + _openedRecipes + "/" + _totalRecipes);

    // Cards are updated only if there is one for every recipe. With fewer cards than recipes, none
    // are changed.
    if (_recipeCards.Length >= recipeOfTheDayItems.Count)
    {
      for (int i = 0; i < recipeOfTheDayItems.Count; i++)
      {
        _recipeCards[i].gameObject.SetActive(recipeOfTheDayItems[i].CalledForHelp);
        if (recipeOfTheDayItems[i].CalledForHelp)
        {
          _recipeCards[i].SetView(recipeOfTheDayItems[i]);
        }
      }
    }

    _recipeCardsGrid.repositionNow = true;
  }

  public void SetBottomIngredients(List<ResourceItem> indgredients)
  {

    if (_ingredients == null)
    {
      _ingredients = new List<KitchenIngredientListElementView>();
      _ingredientsGrid.GetComponentsInChildren(true, _ingredients);
    }

    // The first N elements show the N given items in order and the rest are hidden. For example, 5
    // elements and 3 items hide indices 3 and 4, and a null list hides all.
    for (int i = 0; i < _ingredients.Count; i++)
    {
      KitchenIngredientListElementView viewElement = _ingredients[i];      
      bool show = (indgredients != null && i < indgredients.Count);
      viewElement.gameObject.SetActive(show);
      if (show)
      {
        viewElement.SetResource(indgredients[i]);
      }
    }

    _ingredientsGrid.repositionNow = true;
  }

  public void HideBottomResource()
  {
    // Does nothing if SetBottomIngredients has never filled the element list.
    if (_ingredients != null)
    {
      for (int i = 0; i < _ingredients.Count; i++)
      {
        KitchenIngredientListElementView viewElement = _ingredients[i];
        viewElement.gameObject.SetActive(false);
      }
    }
  }

  public void Block(bool shouldBeBlocked)
  {
    // Relies on _recipeCards having been filled by SetView or RecipeCards beforehand.
    for (int i = 0; i < _recipeCards.Length; i++)
    {
      _recipeCards[i].Block(shouldBeBlocked);
    }
  }
}
