/*
 * Lays out the recipe book's left page as a grid of holder objects, each showing up to three
 * recipes. Recipes are grouped easy, medium, then hard, and each group starts on a new holder that
 * carries a difficulty title. Holders already under the grid are reused, and extra ones are
 * created from a Resources prefab. Selecting a recipe, by object or by holder and slot index,
 * moves the single highlight to it and raises OnRecipeItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Entities;
using Assets.NGUIUtils;
using Message;
using UnityEngine;

public class KitchenLeftBookPageView : MonoBehaviour
{
  [SerializeField]
  private UIGrid _grid;
  [SerializeField]
  private UILocalize _seasonTitle;

  private List<KitchenRecipeBookBaseElementsHolderView> _holders;
  private GameObject _prefab;
  private KitchenRecipeElementView _selectedElemView;

  private bool _isAwakeCalled;

  public event Action<KitchenRecipeType> OnRecipeItemClicked;

  private readonly string _holderPrefabName = "Recipe Book/KitchenRecipeBookElementsHolder";

  private void Awake()
  {
    // Public methods call Awake themselves because they can run before Unity does, for example
    // while the object is still inactive. The flag keeps setup from running twice.
    if (_isAwakeCalled)
    {
      return;
    }

    _isAwakeCalled = true;

    _prefab = Resources.Load<GameObject>(_holderPrefabName);

    _holders = new List<KitchenRecipeBookBaseElementsHolderView>();
    _grid.GetComponentsInChildren(true, _holders);
  }

  public void SetView(List<KitchenRecipeType> recipies)
  {
    Awake();

    _seasonTitle.SetKey(MonoSingleton<Toolbox>.Instance.DynamicData.KitchenItem.CurrentStageItem.KitchenStageType.Name);
    if (recipies == null)
    {
      SystemInformationController.Error(MessageModule.KITCHEN, "No recipes set");
      return;
    }

    var friendsRecipes = new List<KitchenRecipeType>(recipies);
    friendsRecipes.Sort((krt1, krt2) =>
      {
        int result = (int)krt1.Difficulty - (int)krt2.Difficulty;
        if (result == 0)
        {
          result = krt1.Id - krt2.Id;
        }
        return result;
      });

    var easyRecipes = recipies.Where((r) => r.Difficulty == OrderSubtype.ORDER_EASY).ToList();
    var mediumRecipes = recipies.Where((r) => r.Difficulty == OrderSubtype.ORDER_MIDDLE).ToList();
    var hardRecipes = recipies.Where((r) => r.Difficulty == OrderSubtype.ORDER_HARD).ToList();


    foreach (var holder in _holders)
    {
      holder.gameObject.SetActive(false);
    }

    // l counts holder pages. easyPageCount and mediumPageCount are the page indices where the easy
    // and medium runs end.
    int l = 0;
    int easyPageCount = 0;
    int mediumPageCount = 0;
    int hardPageCount = 0;

    #region set recipes
    if (easyRecipes.Count > 0)
    {
      // Each group needs ceil(count / 3) pages. For example, 4 easy, 2 medium and 5 hard give l of
      // 2, 3, then 5, with easyPageCount 2 and mediumPageCount 3.
      l += Mathf.CeilToInt(easyRecipes.Count / 3f);
      easyPageCount = l;
    }

    if (mediumRecipes.Count > 0)
    {
      l += Mathf.CeilToInt(mediumRecipes.Count / 3f);
    }
    // Set even without medium recipes, so that hard pages then start right after the easy ones.
    mediumPageCount = l;

    if (hardRecipes.Count > 0)
    {
      l += Mathf.CeilToInt(hardRecipes.Count / 3f);
    }

    int n = 0;
    for (int i = 0; i < l; i++)
    {
      KitchenRecipeBookBaseElementsHolderView holder = null;
      // Existing holders are reused first. Further pages get a new child from the prefab, and it
      // is kept for later calls.
      if (_holders.Count > i)
      {
        holder = _holders[i];
      }
      else
      {
        var go = NGUITools.AddChild(_grid.gameObject, _prefab) as GameObject;
        holder = go.GetComponent<KitchenRecipeBookBaseElementsHolderView>();
        _holders.Add(holder);
      }
      holder.gameObject.SetActive(true);
      int titleType = -1;
      // n is the page index within the current group. It resets to 0 on the first page of each
      // group, and that page gets the group's difficulty title while the others get -1.
      if (i == 0 && easyRecipes.Count > 0)
      {
        n = 0;
        titleType = (int)OrderSubtype.ORDER_EASY;
      }
      else if (i == easyPageCount && mediumRecipes.Count > 0)
      {
        n = 0;
        titleType = (int)OrderSubtype.ORDER_MIDDLE;
      }
      else if (i == mediumPageCount)
      {
        n = 0;
        titleType = (int)OrderSubtype.ORDER_HARD;
      }
      List<KitchenRecipeType> recs = null;
      if (i < easyPageCount)
      {
        recs = easyRecipes;
      }
      else if (i < mediumPageCount)
      {
        recs = mediumRecipes;
      }
      else
      {
        recs = hardRecipes;
      }

      // Takes three recipes from offset n*3, or the 1 or 2 that remain. For example, 5 hard
      // recipes give ranges (0,3) and then (3,2).
      holder.SetView(recs.GetRange(n * 3, recs.Count - n * 3 > 2 ? 
        3 : (recs.Count - n * 3) % 3), titleType, -1);

      // Removing the handler before adding it keeps reused holders from being subscribed twice.
      holder.OnElementClicked -= HandleOnItemClicked;
      holder.OnElementClicked += HandleOnItemClicked;
      n++;
    }
    #endregion
    _grid.repositionNow = true;
  }

  public void SelectRecipe(KitchenRecipeType recipe)
  {
    Awake();

    foreach (var holder in _holders)
    {
      var recipes = holder.Recipes;
      for (int i = 0; i < recipes.Count; i++)
      {
        KitchenRecipeType currentRecipe = recipes[i];
        // Only the first match is highlighted. The previous highlight is cleared and listeners get
        // the element's recipe type.
        if (currentRecipe.Equals(recipe))
        {
          var elemView = holder.GetElementViewAt(i);
          if (_selectedElemView != null)
          {
            _selectedElemView.SetHighlighted(false);
          }
          _selectedElemView = elemView;
          elemView.SetHighlighted(true);
          if (OnRecipeItemClicked != null)
          {
            OnRecipeItemClicked(elemView.CurrentRecipeType);
          }
          return;
        }
      }
    }
  }

  public void SelectRecipe(int i, int j)
  {
    Awake();

    // i is the holder index and j is the slot within it. Out-of-range holder indices are ignored.
    if (_holders.Count > i)
    {
      var elemView = _holders[i].GetElementViewAt(j);
      SelectRecipe(elemView.CurrentRecipeType);
    }
  }

  public void SetPageCollidersEnabled(bool enabled, bool canMakeRecipe)
  {
    Awake();
  }

  private void HandleOnItemClicked(KitchenRecipeElementView recipe)
  {
    SelectRecipe(recipe.CurrentRecipeType);
  }
}
