/*
 * Drives one recipe card on the kitchen screen, with exactly one of four child views visible:
 * unknown, recipe, prepare or done. SetView picks the view from the recipe's state, and
 * SetUnknownState shows the placeholder. For a producing recipe, SetView starts a tick loop.
 * HandleOnReceiptTimerDispatch raises OnReceiptTimerDispatch, and UpdateTimer registers a listener
 * with the TimerDispatcher singleton that calls back into that handler. When the remaining time
 * reaches zero, the recipe is switched to PRODUCED and the card redraws itself as done.
 */
using UnityEngine;
using Assets.Entities;
using System;
using RPTest;
using Assets.Arch.Interop.Timers;

public class KitchenCardView : MonoBehaviour
{
    public event Action<KitchenRecipeItem, KitchenCardPrepareStateView> OnReceiptTimerDispatch;

    /// <summary>
    /// Holds the listener last registered by UpdateTimer. It is kept so it can be removed before a
    /// new one is added, which leaves this path at most one listener per card.
    /// </summary>
    private TimerListener _progressBarTimer;

    [SerializeField]
    private UILabel _title;

    [SerializeField]
    private KitchenCardUnknownStateView _unknownStateView;

    [SerializeField]
    private KitchenCardRecipeStateView _recipeStateView;

    [SerializeField]
    private KitchenCardPrepareStateView _prepareStateView;

    [SerializeField]
    private KitchenCardDoneStateView _doneStateView;

    [SerializeField]
    private UIPanel _panelForDepth;

    public KitchenCardUnknownStateView UnknownStateView
    {
        get { return _unknownStateView; }
    }

    public KitchenCardRecipeStateView RecipeStateView
    {
        get { return _recipeStateView; }
    }

    public KitchenCardPrepareStateView PrepareStateView
    {
        get { return _prepareStateView; }
    }

    public KitchenCardDoneStateView DoneStateView
    {
        get { return _doneStateView; }
    }

    void SetActiveBlackout(GameObject blackout, bool active)
    {
        blackout.SetActive(active);
    }

    /// <summary>
    /// Raises the event and then re-arms the timer. With no subscribers neither happens, so the
    /// card's countdown stops advancing.
    /// </summary>
    void HandleOnReceiptTimerDispatch(KitchenRecipeItem recipe, KitchenCardPrepareStateView prepareStateView)
    {
        if (OnReceiptTimerDispatch != null)
        {
            OnReceiptTimerDispatch(recipe, prepareStateView);
            UpdateTimer(recipe);
        }
    }

    /// <summary>
    /// The title is localized from the recipe type name. LOCKED shows the recipe view, PRODUCING
    /// shows the prepare view and starts the timer loop, and PRODUCED shows the done view. Any
    /// other state leaves visibility and content as they were and changes only the title.
    /// </summary>
    public void SetView(KitchenRecipeItem recipe)
    {
        _title.text = Localization.Get(recipe.KitchenRecipeType.Name);
        switch (recipe.State)
        {
            case Assets.Common.StructureState.LOCKED:
                _unknownStateView.gameObject.SetActive(false);
                _recipeStateView.gameObject.SetActive(true);
                _prepareStateView.gameObject.SetActive(false);
                _doneStateView.gameObject.SetActive(false);
                _recipeStateView.SetView(recipe);
                break;
       
            case Assets.Common.StructureState.PRODUCING:
                _unknownStateView.gameObject.SetActive(false);
                _recipeStateView.gameObject.SetActive(false);
                _prepareStateView.gameObject.SetActive(true);
                _doneStateView.gameObject.SetActive(false);
                _prepareStateView.SetView(recipe);
                HandleOnReceiptTimerDispatch(recipe, _prepareStateView);
                break;
            case Assets.Common.StructureState.PRODUCED:
                _unknownStateView.gameObject.SetActive(false);
                _recipeStateView.gameObject.SetActive(false);
                _prepareStateView.gameObject.SetActive(false);
                _doneStateView.gameObject.SetActive(true);
                _doneStateView.SetView(recipe);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The title becomes a literal question mark, and the other three views are hidden so only the
    /// placeholder shows.
    /// </summary>
    public void SetUnknownState(int unlockLevelForNextCard, int starsAmount)
    {
        _title.text = "?";
        _unknownStateView.gameObject.SetActive(true);
        _recipeStateView.gameObject.SetActive(false);
        _prepareStateView.gameObject.SetActive(false);
        _doneStateView.gameObject.SetActive(false);
        _unknownStateView.SetView(unlockLevelForNextCard, starsAmount);
    }

    /// <summary>
    /// Removes the previous listener first. Example: a TimeToFinish of 5 registers a new listener.
    /// At 0 or below, the recipe is set to PRODUCED and SetView redraws it as done, which ends the
    /// loop because the PRODUCED branch never calls the handler.
    /// </summary>
    void UpdateTimer(KitchenRecipeItem recipe)
    {
        if (_progressBarTimer != null)
        {
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressBarTimer);
        }

        if (recipe.State == Assets.Common.StructureState.PRODUCING)
        {
            int timeToFinish = recipe.TimeToFinish;
            if (timeToFinish <= 0)
            {
                timeToFinish = 0;
                recipe.SetState(Assets.Common.StructureState.PRODUCED);
                SetView(recipe);
            }
            else
            {
                _progressBarTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, () => HandleOnReceiptTimerDispatch(recipe, _prepareStateView));
            }
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _recipeStateView.Block(shouldBeBlocked);
        _prepareStateView.Block(shouldBeBlocked);
        _doneStateView.Block(shouldBeBlocked);
    }

    /// <summary>
    /// These editor context menu actions only toggle visibility and fill no view with data.
    /// </summary>
    [ContextMenu("StateUnknown")]
    void SetStateUnknown()
    {
        _unknownStateView.gameObject.SetActive(true);
        _recipeStateView.gameObject.SetActive(false);
        _prepareStateView.gameObject.SetActive(false);
        _doneStateView.gameObject.SetActive(false);
    }

    [ContextMenu("StateRecipe")]
    void SetStateRecipe()
    {
        _unknownStateView.gameObject.SetActive(false);
        _recipeStateView.gameObject.SetActive(true);
        _prepareStateView.gameObject.SetActive(false);
        _doneStateView.gameObject.SetActive(false);
    }

    [ContextMenu("StatePrepare")]
    void SetStatePrepare()
    {
        _unknownStateView.gameObject.SetActive(false);
        _recipeStateView.gameObject.SetActive(false);
        _prepareStateView.gameObject.SetActive(true);
        _doneStateView.gameObject.SetActive(false);
    }

    [ContextMenu("StateDone")]
    void SetStateDone()
    {
        _unknownStateView.gameObject.SetActive(false);
        _recipeStateView.gameObject.SetActive(false);
        _prepareStateView.gameObject.SetActive(false);
        _doneStateView.gameObject.SetActive(true);
    }
}
