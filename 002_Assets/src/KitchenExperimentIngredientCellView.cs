/*
 * One slot for an ingredient, working like the element cell but moved between a top anchor and a
 * bottom anchor. SetItem stores the index and type, places the cell, and shows either the clear
 * button for preparing or an ok or not-ok mark for results. The clear button raises
 * OnClearButtonClicked with this cell.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenExperimentIngredientCellView : MonoBehaviour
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
    private UIButton _clearButton;
    [SerializeField]
    private GameObject _ok;
    [SerializeField]
    private GameObject _notOk;
    [SerializeField]
    private GameObject _visualStuffHolder;
    
    public int IndexInCells { get; private set; }
    public ResourceType PastedResourceType { get; private set; }

    public event Action<KitchenExperimentIngredientCellView> OnClearButtonClicked;

    private void Awake()
    {
        _clearButton.onClick.Clear();
        _clearButton.onClick.Add(new EventDelegate(HandleOnClearButtonClicked));
    }

    public void SetItem(int indexInCells, ResourceType resType, bool upperPosition, bool isInResultState = false, bool resultStateOkValue = false)
    {
        // Only an empty slot in result state hides the whole visual holder. An empty slot while
        // preparing keeps its frame and clear button, with just the icon hidden.
        bool shouldClean = resType == null && isInResultState;

        PastedResourceType = resType;
        IndexInCells = indexInCells;
        SetPosition(upperPosition);

        _visualStuffHolder.SetActive(!shouldClean);

        _ingredientIcon.gameObject.SetActive(resType != null);
        
        if (resType != null)
        {
            _ingredientIcon.SetSprite(resType.PrefabForUIName);
        }

        _clearButton.gameObject.SetActive(!isInResultState);
        // In result state exactly one of _ok and _notOk is active; while preparing, neither is.
        _ok.SetActive(isInResultState && resultStateOkValue);
        _notOk.SetActive(isInResultState && !resultStateOkValue);
    }

    private void SetPosition(bool upperPosition)
    {
        // The cell takes the local position of the chosen anchor as placed in the scene.
        _ingredientCell.localPosition = upperPosition ? _anchorTop.localPosition : _anchorBottom.localPosition;
    }

    private void HandleOnClearButtonClicked()
    {
        if (OnClearButtonClicked != null)
        {
            OnClearButtonClicked(this);
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        // Blocks by turning off the clear button's 2D collider, so clicks no longer reach it while
        // it stays visible.
        _clearButton.GetComponent<Collider2D>().enabled = !shouldBeBlocked;
    }
}
