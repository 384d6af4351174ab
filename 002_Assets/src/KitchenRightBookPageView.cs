/*
 * Right-hand page of the recipe book. For a recipe whose id is among the opened ones, it shows the
 * known-state view filled with that recipe; otherwise it shows an unknown placeholder. In both
 * cases the stars are set from the recipe difficulty. Cook clicks from the known-state view are
 * re-raised as OnMakeRecipeClicked.
 */
using System;
using Assets.Entities;
using UnityEngine;

public class KitchenRightBookPageView : MonoBehaviour
{
    public event Action<KitchenRecipeType> OnMakeRecipeClicked;
    public event Action<KitchenRecipeType> OnRecipeItemClicked;

    [SerializeField]
    private GameObject _unknownState;
    [SerializeField]
    private KitchenrecipeBookKnownStateView _knownState;
    [SerializeField]
    private KitchenStarsView _stars;

    private bool _isAwakeCalled;

    /// <summary>
    /// The guard lets SetRecipeState run this before Unity does without adding a second cook-click
    /// subscription.
    /// </summary>
    private void Awake()
    {
        if (_isAwakeCalled)
        {
            return;
        }
        _isAwakeCalled = true;
        _knownState.OnCookClicked -= HandleOnMakeRecipeClicked;
        _knownState.OnCookClicked += HandleOnMakeRecipeClicked;
    }

    public void SetRecipeState(KitchenRecipeType recipe)
    {
        Awake();

        Toolbox tb = Toolbox.Instance;
        bool isOpened = tb.DynamicData.KitchenItem.OpenedRecipeTypeIds.Contains(recipe.Id);
        _unknownState.SetActive(!isOpened);
        _knownState.gameObject.SetActive(isOpened);
        if (isOpened)
        {
            _knownState.SetView(recipe);
        }

        // stars stuff
        _stars.SetStarsActive(recipe.Difficulty);
    }

    private void HandleOnMakeRecipeClicked(KitchenRecipeType recipe)
    {
        if (OnMakeRecipeClicked != null)
        {
            OnMakeRecipeClicked.Invoke(recipe);
        }
    }
}
