/*
 * Keeps a growing pool of recipe element views under a grid and reports clicks on any of them
 * through a single event. The guarded Awake can be run early by SetView and Recipes. It loads the
 * element prefab and collects the grid's existing children, inactive ones included, into the pool.
 * SetView hides every pooled element, then reuses or spawns elements for the new list, so the pool
 * never shrinks. Recipes reads back the recipe of each element still active.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using UnityEngine;

public class KitchenRecipeBookBaseElementsHolderView : MonoBehaviour
{
    public event Action<KitchenRecipeElementView> OnElementClicked;

    private GameObject _prefab;
    [SerializeField]
    private KitchenStarsView _stars;
    [SerializeField]
    private UIGrid _grid;

    private List<KitchenRecipeElementView> _elements;
    private bool _awakeIsCalled;
    private readonly string _elementPrefabName = "Recipe Book/KitchenRecipeElement";

    public List<KitchenRecipeType> Recipes
    {
        get
        {
            // Recipes may be read before Unity has run Awake, so the guarded call makes sure
            // _elements exists.
            Awake();
            List<KitchenRecipeType> toReturn = new List<KitchenRecipeType>();
            foreach (KitchenRecipeElementView element in _elements)
            {
                if (!element.gameObject.activeSelf)
                {
                    continue;
                }
                toReturn.Add(element.CurrentRecipeType);
            }
            return toReturn;
        }
    }

    private void Awake()
    {
        if (_awakeIsCalled)
        {
            return;
        }
        _awakeIsCalled = true;
        _prefab = Resources.Load<GameObject>(_elementPrefabName);
        _elements = new List<KitchenRecipeElementView>();
        _grid.GetComponentsInChildren(true, _elements);
    }

    public void SetView(List<KitchenRecipeType> recipes, int starCount = -1, int maxRecipesInRow = -1)
    {
        Awake();
        foreach (KitchenRecipeElementView element in _elements)
        {
            element.gameObject.SetActive(false);
        }

        // A maxRecipesInRow of -1 means no cap. For example, 7 recipes with a cap of 5 show only
        // the first five, and the other pooled elements stay hidden.
        for (int i = 0; (i < recipes.Count) && (maxRecipesInRow == -1 || i < maxRecipesInRow); i++)
        {
            KitchenRecipeElementView view = null;
            // Pooled elements are reused by index; a new one is spawned from the prefab only when
            // the pool is shorter than the list.
            if (_elements.Count > i)
            {
                view = _elements[i];
            }
            else
            {
                GameObject go = NGUITools.AddChild(_grid.gameObject, _prefab);
                view = go.GetComponent<KitchenRecipeElementView>();
                _elements.Add(view);
            }

            view.gameObject.SetActive(true);
            view.SetView(recipes[i]);
            // Reused elements pass through here on every SetView call, so removing before adding
            // keeps exactly one subscription each.
            view.OnButtonClicked -= HandleOnButtonClicked;
            view.OnButtonClicked += HandleOnButtonClicked;
        }

        // stars stuff
        _stars.gameObject.SetActive(starCount > 0);
        // starCount defaults to -1, so the stars stay hidden unless a positive count is passed.
        if (starCount > 0)
        {
            _stars.SetStarsActive(starCount);
        }

        _grid.repositionNow = true;
    }

    public KitchenRecipeElementView GetElementViewAt(int index)
    {
        // An index past the end of the pool logs an error and returns null. The pool can hold
        // hidden elements, so an in-range index may return an inactive view.
        if (_elements.Count <= index)
        {
            SystemInformationController.Error(Message.MessageModule.KITCHEN, "Invalid range");
            return null;
        }
        return _elements[index];
    }

    private void HandleOnButtonClicked(KitchenRecipeElementView element)
    {
        if (OnElementClicked != null)
        {
            OnElementClicked.Invoke(element);
        }
    }
}
