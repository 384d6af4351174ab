/*
 * One slot for an element resource, used on the prepare desk with a delete button and on the
 * result screen with an ok or not-ok mark. Its delete button raises OnDeleteClicked with the cell
 * itself, so the owner reads IndexInCells and PastedResourceType to find what to remove.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenExperimentElementCellView : MonoBehaviour
{
    [SerializeField]
    private GameObject _ok;
    [SerializeField]
    private GameObject _notOk;

    [SerializeField]
    private UIButton _deleteButton;

    [SerializeField]
    private UISprite _elementSprite;

    public ResourceType PastedResourceType { get; private set; }
    public int IndexInCells { get; private set; }

    public event Action<KitchenExperimentElementCellView> OnDeleteClicked;

    private void Awake()
    {
        _deleteButton.onClick.Clear();
        _deleteButton.onClick.Add(new EventDelegate(HandleOnDeleteClicked));
    }

    /// <summary>
    /// A null resType hides the sprite, the delete button and both marks, leaving an empty slot.
    /// Example: with a type set, isInResultState true and resultStateOkValue false, only the sprite
    /// and _notOk are shown.
    /// </summary>
    public void SetView(int indexInCells, ResourceType resType, bool isInResultState = false, bool resultStateOkValue = false)
    {
        IndexInCells = indexInCells;
        PastedResourceType = resType;
        bool isVisible = resType != null;
        _elementSprite.gameObject.SetActive(isVisible);

        if (isVisible)
        {
            _elementSprite.SetSprite(resType.PrefabForUIName);
        }

        bool showDeleteButton = isVisible && !isInResultState;
        bool showOkOrNot = isVisible && isInResultState;

        _deleteButton.gameObject.SetActive(showDeleteButton);
        _ok.SetActive(showOkOrNot && resultStateOkValue);
        _notOk.SetActive(showOkOrNot && !resultStateOkValue);
    }

    private void HandleOnDeleteClicked()
    {
        if (OnDeleteClicked != null)
        {
            OnDeleteClicked(this);
        }
    }

    /// <summary>
    /// Blocks by disabling the delete button through EnableButton; the button stays in place.
    /// </summary>
    public void Block(bool shouldBeBlocked)
    {
        _deleteButton.EnableButton(!shouldBeBlocked, true);
    }
}
