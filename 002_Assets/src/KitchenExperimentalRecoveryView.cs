/*
 * Runs the panel shown while the experimental desk recovers: a countdown label, a progress slider,
 * a speed-up button priced by the remaining time, and a rewarded-ad button. On enable it sets the
 * boost price and, if time remains, starts a coroutine that each second refreshes the label,
 * slider and price until KitchenItem reports zero; on disable that coroutine stops. The speed-up
 * button takes two presses: the first arms confirmation or opens the not-enough-resources dialog,
 * and the second raises OnSpeedUpButtonClicked. The ad button's visibility follows the ADsManager
 * availability event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenExperimentalRecoveryView : MonoBehaviour
{
    [SerializeField]
    private ButtonWithConfirmationAndCost _speedUpButton;
    [SerializeField]
    private UILabel _timerLabel;
    [SerializeField]
    private UILocalize _adsLabel;
    [SerializeField]
    private UIButton _adsWatchButton;
    [SerializeField]
    private UISlider _timeSlider;
    [SerializeField]
    private UIGrid _buttonAndAdvGrid;

    /// <summary>
    /// Handle of the running countdown, kept so OnDisable can stop it; the routine sets it to null
    /// itself when it ends.
    /// </summary>
    private Coroutine _restoreSecondPassed;
    private EventDelegate _onSpeedUpButtonClickedDelegate;
    private EventDelegate _onWatchAdsButtonClickedDelegate;

    public event Action OnSpeedUpButtonClicked;

    void Awake()
    {
        KitchenDialogView.SetSingleButtonDelegate(_speedUpButton.onClick, ref _onSpeedUpButtonClickedDelegate, HandleOnSpeedUpButtonClicked);
        KitchenDialogView.SetSingleButtonDelegate(_adsWatchButton.onClick, ref _onWatchAdsButtonClickedDelegate, HandleOnWatchAdsButtonClicked);

        KitchenItem kitchenItem = Toolbox.Instance.DynamicData.KitchenItem;

        // Removing before adding leaves one subscription from this view even if Awake runs again.
        Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged -= ChangeAdsAvaliability;
        Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged += ChangeAdsAvaliability;
    }

    void OnEnable()
    {
        KitchenItem kitchenItem = Toolbox.Instance.DynamicData.KitchenItem;

        _speedUpButton.Cost = Toolbox.Instance.DynamicData.KitchenItem.GetCurrentBoostCost(kitchenItem.StartTimeForCookExperiment, kitchenItem.KitchenType.ExperimentRecipeCookTime).Count;
        if (kitchenItem.TimeLeftToCookOnExperimentalDesk > 0)
        {
            // When no time is left, no coroutine starts and the label and slider keep their
            // previous values.
            _restoreSecondPassed = StartCoroutine(RestoringRoutine());
        }

        // Passing true leaves ad readiness alone to decide whether the button shows.
        ChangeAdsAvaliability(true);
    }

    void OnDisable()
    {
        // Disarms confirmation so that after reopening, the first press has to confirm again.
        _speedUpButton.IsConfirmationActive = false;
        if (_restoreSecondPassed != null)
        {
            StopCoroutine(_restoreSecondPassed);
            _restoreSecondPassed = null;
        }
    }

    private void HandleOnSpeedUpButtonClicked()
    {
        Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
        // The first press only arms confirmation once the player can pay; a second press while
        // armed raises the event.
        if (!_speedUpButton.IsConfirmationActive)
        {
            Toolbox toolbox = Toolbox.Instance;
            KitchenItem kitchenItem = Toolbox.Instance.DynamicData.KitchenItem;
            Requirement requirement = toolbox.DynamicData.KitchenItem.GetCurrentBoostCost(kitchenItem.StartTimeForCookExperiment, kitchenItem.KitchenType.ExperimentRecipeCookTime);
            bool haveEnough = toolbox.RequirementsManager.Has(requirement);
            if (haveEnough)
            {
                _speedUpButton.IsConfirmationActive = true;
            }
            else
            {
                // When resources are short, the dialog gets a callback that arms confirmation, so
                // the next press after it raises the event.
                Toolbox.Instance.RequirementsManager.ShowDialogNotEnoughResources(new List<Requirement>() {requirement}, () => {_speedUpButton.IsConfirmationActive = true;},NotEnoughResourcesDialogItem.NERDialogMode.Classic);
            }
        }
        else if (OnSpeedUpButtonClicked != null)
        {
            OnSpeedUpButtonClicked();
        }
    }

    private void HandleOnWatchAdsButtonClicked()
    {
        // Does nothing when no ad is ready for this placement.
        if (Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.KitchenBoostExperimentalOrderRestoring))
        {
            Toolbox.Instance.ADsManager.ShowADs(ADsManager.PlaceType.KitchenBoostExperimentalOrderRestoring);
        }
    }

    void ChangeAdsAvaliability(bool isVisible)
    {
        // With the button hidden, the label switches to the no-ad text and the grid closes the
        // gap.
        bool showButton = isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.KitchenBoostExperimentalOrderRestoring);
        _adsWatchButton.gameObject.SetActive(showButton);
        _adsLabel.SetKey(showButton ? "Kitchen_ui_text_watch_advertisement" : "Kitchen_ui_text_watch_no_advertisement");
        _buttonAndAdvGrid.repositionNow = true;
    }

    public void Block(bool shouldBeBlocked)
    {
        _speedUpButton.EnableButton(!shouldBeBlocked, true);
        _adsWatchButton.EnableButton(!shouldBeBlocked, true);
    }

    private IEnumerator RestoringRoutine()
    {
        // One WaitForSeconds object is reused for every tick.
        WaitForSeconds delay = new WaitForSeconds(1.0f);
        KitchenItem item = Toolbox.Instance.DynamicData.KitchenItem;

        // Remaining time is checked before each tick, so the label never shows zero; the loop ends
        // and clears the handle once time runs out.
        while (item.TimeLeftToCookOnExperimentalDesk > 0)
        {
            HandleOnExperimentalDeskRestoringSecondPassed(item.TimeLeftToCookOnExperimentalDesk);
            yield return delay;
        }

        _restoreSecondPassed = null;
    }

    private void HandleOnExperimentalDeskRestoringSecondPassed(int timeToFinish)
    {
        KitchenItem item = Toolbox.Instance.DynamicData.KitchenItem;
        _timerLabel.text = TimeUtils.FormatTime(timeToFinish, 2, true, " ");

        _speedUpButton.Cost = Toolbox.Instance.DynamicData.KitchenItem
            .GetCurrentBoostCost(item.StartTimeForCookExperiment, item.KitchenType.ExperimentRecipeCookTime).Count;
        // Example: with a cook time of 600 and 150 left, the value is 1 - 0.25 = 0.75, so the
        // slider fills as time runs down.
        _timeSlider.value = 1.0f - ((float)timeToFinish / (float)item.KitchenType.ExperimentRecipeCookTime);
    }
}
