/*
 * Shows the result of a kitchen experiment: a dish icon picked from the reward list, each
 * submitted resource marked as guessed or missed, and a guessed-count label. Awake collects the
 * cell views already placed under the two grids and wires the cook button. SetView hides every
 * cell, then turns one back on for each matching entry, sending it to the element grid or the
 * ingredient grid by its type. The button only raises OnCollectClicked, so subscribers decide what
 * collecting does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using Message;
using UnityEngine;

public class KitchenExperimentCollectView : MonoBehaviour
{
    [SerializeField]
    private UIGrid _elementsGrid;
    [SerializeField]
    private UIGrid _ingredientsGrid;
    [SerializeField]
    private UIButton _cookButton;
    [SerializeField]
    private UISprite _res;
    [SerializeField]
    private UILabel _guessedAmount;

    /// <summary>
    /// Cell views found under the grids in Awake, inactive ones included; SetView fills them in
    /// order starting at index 0.
    /// </summary>
    private List<KitchenExperimentElementCellView> _elementCells;
    private List<KitchenExperimentIngredientCellView> _ingredientCells;

    /// <summary>
    /// Localization key whose text gets one format argument, the combined "guessed/total" string.
    /// </summary>
    private readonly string _guessedAmountKey = "Kitchen_ui_text_you_guessed";
    public event Action OnCollectClicked;

    private void Awake()
    {
        // Clearing first leaves this handler as the cook button's only click listener.
        _cookButton.onClick.Clear();
        _cookButton.onClick.Add(new EventDelegate(HandleOnCollectClicked));

        _elementCells = new List<KitchenExperimentElementCellView>();
        // Passing true includes inactive children, so cells that start hidden in the scene are
        // still collected.
        _elementsGrid.GetComponentsInChildren<KitchenExperimentElementCellView>(true, _elementCells);

        _ingredientCells = new List<KitchenExperimentIngredientCellView>();
        _ingredientsGrid.GetComponentsInChildren<KitchenExperimentIngredientCellView>(true, _ingredientCells);
    }

    public void SetView(List<KeyValuePair<ResourceType, bool>> resourceMatching, List<Requirement> rewards)
    {
        Requirement dishRequirement = null;
        if (rewards != null && rewards.Count > 0)
        {
            // Takes the first reward whose genesis type is a prefab resource or a kitchen dish;
            // any later match is ignored.
            foreach (var requirement in rewards)
            {
                if (requirement.ResourceType.GenesisType == ResourceSubtypes.RESOURCE_PREFABS_RESOURCE || 
                    requirement.ResourceType.GenesisType == ResourceSubtypes.KITCHEN_DISH)
                {
                    dishRequirement = requirement;
                    break;
                }
            }
        }
        else
        {
            // A null or empty reward list is only logged; dishRequirement stays null, so the
            // second error below is logged as well.
            SystemInformationController.Error(
                MessageModule.KITCHEN,
                "rewards are Empty");
        }

        if (dishRequirement != null)
        {
            _res.SetSprite(dishRequirement.GetPrefabForUIName());
        }
        else
        {
            SystemInformationController.Error(
                MessageModule.KITCHEN,
                "dishRequirement is NULL");
        }

        // Every cell is hidden first so cells left from an earlier, longer result do not stay
        // visible.
        if (_elementCells != null)
        {
            foreach (KitchenExperimentElementCellView elementCell in _elementCells)
            {
                elementCell.gameObject.SetActive(false);
            }
        }

        if (_ingredientCells != null)
        {
            foreach (KitchenExperimentIngredientCellView ingredientCell in _ingredientCells)
            {
                ingredientCell.gameObject.SetActive(false);
            }
        }

        // The count label is shown only when matching data is given; with null, the view shows
        // just the dish icon.
        _guessedAmount.gameObject.SetActive(resourceMatching != null);

        if (resourceMatching != null)
        {
            int elementIterator = 0;
            int ingredientIterator = 0;
            int guessedCount = 0;

            foreach (KeyValuePair<ResourceType, bool> pair in resourceMatching)
            {
                bool isElement = pair.Key.IsElementType();
                
                // Example: pairs (A, true), (B, false), (C, true) give guessedCount 2 and the
                // label argument "2/3".
                guessedCount += (pair.Value) ? 1 : 0;

                if (isElement)
                {
                    KitchenExperimentElementCellView elementCell = _elementCells[elementIterator];
                    elementCell.gameObject.SetActive(true);
                    // Passing true puts the cell in result state: no delete button, and an ok or
                    // not-ok mark taken from pair.Value.
                    elementCell.SetView(elementIterator, pair.Key, true, pair.Value);
                    elementIterator++;
                }
                else
                {
                    KitchenExperimentIngredientCellView ingredientCell = _ingredientCells[ingredientIterator];
                    ingredientCell.gameObject.SetActive(true);
                    // Odd indexes go to the upper anchor and even ones to the lower, so
                    // ingredients 0, 1, 2 sit bottom, top, bottom, the same as on the prepare
                    // desk.
                    ingredientCell.SetItem(ingredientIterator, pair.Key, ingredientIterator % 2 != 0, true, pair.Value);
                    ingredientIterator++;
                }
            }

            // The set of active cells has changed, so both grids lay out their children again.
            _elementsGrid.repositionNow = true;
            _ingredientsGrid.repositionNow = true;

            string guessedText = Localization.Get(_guessedAmountKey, true);
            // The count is joined into one string first, for example "2/3", and passed as the
            // single format argument.
            guessedText = string.Format(guessedText, guessedCount + "/" + resourceMatching.Count);
            _guessedAmount.text = guessedText;
        }
    }
    private void HandleOnCollectClicked()
    {
        if (OnCollectClicked != null)
        {
            OnCollectClicked();
        }
    }
}
