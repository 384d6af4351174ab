/*
 * The card face of a recipe still cooking. SetView shows its stars, icon and timer. UpdateTimer
 * refreshes the remaining time, the progress slider and the boost cost, recomputing the cost on
 * each call. Boosting takes two presses: the first checks that the player can pay and arms the
 * button's confirmation, or else opens the not-enough-resources dialog. The second press disarms
 * the confirmation and reports the item through OnBoostButtonClicked. Disabling the view drops any
 * armed confirmation.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenCardPrepareStateView : MonoBehaviour
{
    [SerializeField]
    private UISprite _dishIcon;

    [SerializeField]
    private UILabel _timerLabel;

    [SerializeField]
    private UISlider _timeSlider;

    [SerializeField]
    private ButtonWithConfirmationAndCost _boostButton;

    [SerializeField]
    private KitchenStarsView _stars;

    private KitchenRecipeItem _currentRecipe;

    private EventDelegate _onBoostButtonClickedDelegate;

    public event Action<KitchenRecipeItem> OnBoostButtonClicked;

    private void Awake()
    {
        KitchenDialogView.SetSingleButtonDelegate(_boostButton.onClick, ref _onBoostButtonClickedDelegate, HandleOnBoostButtonClicked);
    }

    private void OnDisable()
    {
        _boostButton.IsConfirmationActive = false;
    }

    public void SetView(KitchenRecipeItem recipe)
    {
        _currentRecipe = recipe;
        _stars.SetStarsActive(recipe.KitchenRecipeType.Difficulty);
        _dishIcon.SetSprite(recipe.KitchenRecipeType.PrefabForUIName);
        UpdateTimer(recipe);
    }

    public void UpdateTimer(KitchenRecipeItem recipe)
    {
        int timeForMaking = recipe.KitchenRecipeType.TimeForMaking;
        // Negative remaining time is clamped to zero, so an overdue recipe shows 0 and a full
        // slider.
        int timeToFinish = Mathf.Max(0, recipe.TimeToFinish);

        _timerLabel.text = TimeUtils.FormatTime(timeToFinish, 2, true, " ");
        // Progress is the elapsed fraction. For example, 600 s to make with 150 left gives 1 −
        // 150/600 = 0.75. A making time of zero or less shows the slider full instead of dividing
        // by it.
        _timeSlider.value = timeForMaking > 0 ? 1.0f - (float)timeToFinish / timeForMaking : 1.0f;
        _boostButton.Cost = MonoSingleton<Toolbox>.Instance.DynamicData.KitchenItem
            .GetCurrentBoostCost(recipe.StartTimeForMaking, timeForMaking).Count;
    }

    private void HandleOnBoostButtonClicked()
    {
        if (_currentRecipe == null)
        {
            return;
        }

        // The first press only arms the confirmation; nothing is reported yet.
        if (!_boostButton.IsConfirmationActive)
        {
            Toolbox toolbox = MonoSingleton<Toolbox>.Instance;
            Requirement requirement = toolbox.DynamicData.KitchenItem.GetCurrentBoostCost(
                _currentRecipe.StartTimeForMaking, _currentRecipe.KitchenRecipeType.TimeForMaking);
            if (toolbox.RequirementsManager.Has(requirement))
            {
                _boostButton.IsConfirmationActive = true;
            }
            else
            {
                // If the dialog's callback runs, the confirmation is armed just as when the player
                // can pay, so a further press boosts.
                toolbox.RequirementsManager.ShowDialogNotEnoughResources(new List<Requirement> { requirement },
                    () => { _boostButton.IsConfirmationActive = true; }, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
            }
        }
        else if (OnBoostButtonClicked != null)
        {
            // Reached only when a listener exists; without one, the armed confirmation stays as it
            // was.
            _boostButton.IsConfirmationActive = false;
            OnBoostButtonClicked(_currentRecipe);
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _boostButton.EnableButton(!shouldBeBlocked, true);
    }
}
