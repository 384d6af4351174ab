/*
 * Holds the experiment desk before cooking: up to three elements and four ingredients that the
 * player has pasted. They are kept in two ResourceType lists and mirrored onto cell views already
 * placed in the scene. AddResource and removals from the cells' buttons change only the lists;
 * UpdateView must run to redraw them, which only ClearIngredientsGrid does on its own. A removal
 * raises OnRemovePastedResource. The cook button raises OnCookClicked and appears only when at
 * least one element and one ingredient are pasted. Awake guards itself and is also called from
 * GetListOfPastedOfType, so the lists exist even when queried before Unity wakes the object.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Message;
using UnityEngine;

public class KitchenExperimentPrepareView : MonoBehaviour
{
    [SerializeField]
    private UIGrid _elementsGrid;
    [SerializeField]
    private UIGrid _ingredientsGrid;
    [SerializeField]
    private UIButton _cookButton;
    [SerializeField]
    private GameObject _cookButtonParent;
    [SerializeField]
    private GameObject _emptyRes;
    
    private List<KitchenExperimentElementCellView> _elements;
    private List<KitchenExperimentIngredientCellView> _ingredients;

    /// <summary>
    /// Pasted resources in the order they were added; a list index is the cell index UpdateView
    /// assigns, and removal uses it to find the entry.
    /// </summary>
    private List<ResourceType> _pastedElementsOnDesk;
    private List<ResourceType> _pastedIngredientsOnDesk;

    /// <summary>
    /// Capacity per kind, checked by HaveCellsToAddResource; it does not depend on how many cell
    /// views the grids hold.
    /// </summary>
    private readonly int _maxElementCells = 3;
    private readonly int _maxIngredientsCells = 4;
    private bool _awakeIsCalled;

    public event Action OnCookClicked;
    public event Action<ResourceType> OnRemovePastedResource;

    private void Awake()
    {
        // GetListOfPastedOfType calls Awake directly, so this guard keeps later calls from
        // recreating, and so emptying, the lists.
        if (_awakeIsCalled)
        {
            return;
        }
        _awakeIsCalled = true;

        _pastedElementsOnDesk = new List<ResourceType>();
        _pastedIngredientsOnDesk = new List<ResourceType>();

        _cookButton.onClick.Clear();
        _cookButton.onClick.Add(new EventDelegate(HandleOnCookClicked));

        _elements = new List<KitchenExperimentElementCellView>();
        _elementsGrid.GetComponentsInChildren(true, _elements);
        _ingredients = new List<KitchenExperimentIngredientCellView>();
        _ingredientsGrid.GetComponentsInChildren(true, _ingredients);
        
        if (_elements != null)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                // Removing before adding leaves exactly one subscription per cell.
                _elements[i].OnDeleteClicked -= HandleOnClearElementButtonClicked;
                _elements[i].OnDeleteClicked += HandleOnClearElementButtonClicked;
            }
        }
        if (_ingredients != null)
        {
            for (int i = 0; i < _ingredients.Count; i++)
            {
                _ingredients[i].OnClearButtonClicked -= HandleOnClearIngredientButtonClicked;
                _ingredients[i].OnClearButtonClicked += HandleOnClearIngredientButtonClicked;
            }
        }
    }

    void OnDisable()
    {
        // Disabling the object empties both pasted lists and redraws, so the desk opens empty next
        // time.
        ClearIngredientsGrid();
    }

    public void UpdateView()
    {
        if (_elements != null)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                // A cell is shown only if a pasted resource exists at its index; for example, two
                // pasted elements show cells 0 and 1 and hide the rest.
                bool onTable = _pastedElementsOnDesk.Count > i;
                _elements[i].gameObject.SetActive(onTable);
                if (onTable)
                {
                    _elements[i].SetView(i, _pastedElementsOnDesk[i]);
                }
            }
            _elementsGrid.repositionNow = true;
        }
        if (_ingredients != null)
        {
            for (int i = 0; i < _ingredients.Count; i++)
            {
                bool onTable = _pastedIngredientsOnDesk.Count > i;
                _ingredients[i].gameObject.SetActive(onTable);
                if (onTable)
                {
                    // Odd indexes sit at the upper anchor, the same alternation the result view
                    // uses.
                    _ingredients[i].SetItem(i, _pastedIngredientsOnDesk[i], i%2!=0);
                }
            }
            _ingredientsGrid.repositionNow = true;
        }

        // Cooking needs at least one element and one ingredient.
        _cookButtonParent.SetActive(HavePastedElement() && HavePastedIngredient());
    }

    public void AddResource(ResourceType res)
    {
        // When that kind is already full, the add is silently ignored.
        if (HaveCellsToAddResource(res))
        {
            List<ResourceType> list = GetListOfPastedOfType(res);
            list.Add(res);
        }
    }

    /// <summary>
    /// An out-of-range index does nothing and raises no event. After a removal the later entries
    /// shift down; for example, removing index 1 of [A, B, C] leaves [A, C], and cells keep their
    /// old indexes until UpdateView assigns new ones.
    /// </summary>
    private void RemoveResource(int index, ResourceType res)
    {
        List<ResourceType> list = GetListOfPastedOfType(res);
        if (list != null && list.Count > index)
        {
            ResourceType resType = list[index];
            list.RemoveAt(index);

            if (OnRemovePastedResource != null)
            {
                // The event passes the type read from the list at that index.
                OnRemovePastedResource.Invoke(resType);
            }
        }
    }

    private void HandleOnClearElementButtonClicked(KitchenExperimentElementCellView cell)
    {
        RemoveResource(cell.IndexInCells, cell.PastedResourceType);
    }

    private void HandleOnClearIngredientButtonClicked(KitchenExperimentIngredientCellView cell)
    {
        RemoveResource(cell.IndexInCells, cell.PastedResourceType);
    }

    public bool HaveCellsToAddResource(ResourceType res)
    {
        List<ResourceType> list = GetListOfPastedOfType(res);
        // Elements may hold at most 3 and all other types 4; for example, with 4 ingredients
        // pasted, checking another ingredient returns false.
        int maxCount = res.IsElementType() ? _maxElementCells : _maxIngredientsCells;

        if (list != null)
        {
            return list.Count < maxCount;
        }

        return true;
    }

    private List<ResourceType> GetListOfPastedOfType(ResourceType res)
    {
        // Runs setup on demand so the lists exist even before Unity has called Awake.
        Awake();

        bool isElement = res.IsElementType();
        return isElement ? _pastedElementsOnDesk : _pastedIngredientsOnDesk;
    }

    public int GetAllPastedResourcesCount()
    {
        int count = 0;
        if (_pastedElementsOnDesk != null)
        {
            count += _pastedElementsOnDesk.Count;
        }
        if (_pastedIngredientsOnDesk != null)
        {
            count += _pastedIngredientsOnDesk.Count;
        }
        return count;
    }

    public int GetPastedCountOfResource(ResourceType resType)
    {
        List<ResourceType> list = GetListOfPastedOfType(resType);
        int result = 0;
        if (list != null)
        {
            foreach (ResourceType r in list)
            {
                // Matches by Equals, so the count follows ResourceType's own equality.
                if (r.Equals(resType))
                {
                    result++;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns a new list, elements first and then ingredients; changing it does not change the
    /// desk.
    /// </summary>
    public List<ResourceType> GetPastedTypesCloneList()
    {
        List<ResourceType> result = null;
        if (_pastedElementsOnDesk != null)
        {
            result = new List<ResourceType>(_pastedElementsOnDesk);
        }
        if (_pastedIngredientsOnDesk != null)
        {
            if (result == null)
            {
                result = new List<ResourceType>(_pastedIngredientsOnDesk);
            }
            else
            {
                result.AddRange(_pastedIngredientsOnDesk);
            }
        }
        return result;
    }

    public bool HavePastedElement()
    {
        if (_pastedElementsOnDesk != null)
        {
            return _pastedElementsOnDesk.Count > 0;
        }

        return false;
    }

    public bool HavePastedIngredient()
    {
        if (_pastedIngredientsOnDesk != null)
        {
            return _pastedIngredientsOnDesk.Count > 0;
        }

        return false;
    }

    public void ClearIngredientsGrid()
    {
        // Empties the element list as well as the ingredients, raises no removal events, then
        // redraws.
        _pastedElementsOnDesk.Clear();
        _pastedIngredientsOnDesk.Clear();
        UpdateView();
    }

    private void HandleOnCookClicked()
    {
        if (OnCookClicked != null)
        {
            OnCookClicked.Invoke();
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        // The cook button is blocked through its collider; each cell blocks itself through its own
        // Block.
        _cookButton.GetComponent<Collider2D>().enabled = !shouldBeBlocked;

        if (_elements != null)
        {
            foreach (KitchenExperimentElementCellView element in _elements)
            {
                element.Block(shouldBeBlocked);
            }
        }

        if (_ingredients != null)
        {
            foreach (KitchenExperimentIngredientCellView ingredient in _ingredients)
            {
                ingredient.Block(shouldBeBlocked);
            }
        }



    }
}
