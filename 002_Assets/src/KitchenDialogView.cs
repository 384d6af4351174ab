/*
 * Main kitchen dialog: it switches between experiment, recipe-of-the-day, cookbook and friend
 * views, runs two label timers, lists bottom resources in two grids and turns header tab clicks
 * into events. Awake puts a shared click-sound delegate on every child button and then rebuilds
 * the header buttons' handlers. SetView shows a state and restarts both timers, which OnDisable
 * stops and clears. Child views and grid items report clicks, and this class forwards them as
 * resource types, leaving the actual state changes to subscribers.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Common;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using RPTest;
using UnityEngine;
public class KitchenDialogView : DialogView
{
    [Header("Kitchen Type Views")]
    [SerializeField]
    KitchenExperimentView _experimentView;

    [SerializeField]
    KitchenRecipeOfTheDayView _recipOfTheDayView;

    [SerializeField]
    KitchenBookOfRecipesView _bookOfRecipesView;

    [SerializeField]
    KitchenFriendView _kitchenFriendView;

    [Header("Header Switch buttons")]
    [SerializeField]
    UIButton _leftHeaderButton;

    [SerializeField]
    UIButton _centralHeaderButton;

    [SerializeField]
    UIButton _rightHeaderButton;

    [SerializeField]
    UILabel _recipesOpenedTabLabel;

    [SerializeField]
    UILabel _dailyTimerLabel;

    [SerializeField]
    UILabel _experimentalTimerTabLabel;

    [SerializeField]
    UILabel _experimentalTimerTabLabelClone;

    [Header("Others")]
    [SerializeField]
    GameObject _playerPanels;

    [SerializeField]
    KitchenDialogInfoView _infoPanel;

    public event Action OnExperimentalButtonClicked;

    [SerializeField]
    UIGrid _elementsGrid;

    /// <summary>
    /// Filled lazily on the first SetBottomElements call from the grid's children, inactive ones
    /// included. Children added after that are not picked up.
    /// </summary>
    List<KitchenElementListElementView> _elements;

    [SerializeField]
    UIGrid _ingredientsGrid;

    List<KitchenIngredientListElementView> _ingredients;

    /// <summary>
    /// Both timers are replaced on every SetView call and are stopped and nulled in OnDisable.
    /// </summary>
    TimerMonoRoutine _dailyTimer;

    TimerMonoRoutine _experimentalTabTimer;

    KitchenDialogState _currentDialogState;

    /// <summary>
    /// A single delegate instance is shared by all buttons, so Contains can tell whether a list
    /// already holds it.
    /// </summary>
    EventDelegate _onPlaySoundOnButtonClickDelegate;

    public event Action OnRecipeOfTheDayButtonClicked;

    public event Action OnBookOfRecipesButtonClicked;

    public event Action<ResourceType> OnElementResourceClicked;

    public event Action<ResourceType> OnIngredientResourceClicked;

    public event Action OnHeaderLeftButtonClicked;

    public event Action OnHeaderCenterButtonClicked;

    public event Action OnHeaderRightButtonClicked;


    public KitchenExperimentView KitchenExperimentView
    {
        get { return _experimentView; }
    }

    public KitchenRecipeOfTheDayView RecipOfTheDayView
    {
        get { return _recipOfTheDayView; }
    }

    public KitchenBookOfRecipesView BookOfRecipesView
    {
        get { return _bookOfRecipesView; }
    }

    public KitchenFriendView KitchenFriendView
    {
        get { return _kitchenFriendView; }
    }

    public KitchenDialogInfoView InfoPanel
    {
        get { return _infoPanel; }
    }

    void Awake()
    {
        // Passing true includes inactive children, so buttons in hidden views also get the click
        // sound.
        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            SetSingleButtonDelegate(buttons[i].onClick, ref _onPlaySoundOnButtonClickDelegate, HandleOnPlaySoundOnButtonClick);
        }
        
        // Clear removes any handler set earlier, including the sound delegate added by the loop
        // above, so the sound is added again after the tab handler. Passing true raises the header
        // event on a real click.
        _leftHeaderButton.onClick.Clear();
        _leftHeaderButton.onClick.Add(new EventDelegate(() => HandleOnLeftButtonClicked(true)));
        _centralHeaderButton.onClick.Clear();
        _centralHeaderButton.onClick.Add(new EventDelegate(() => HandleOnCenterButtonClicked(true)));
        _rightHeaderButton.onClick.Clear();
        _rightHeaderButton.onClick.Add(new EventDelegate(() => HandleOnRightButtonClicked(true)));
        SetSingleButtonDelegate(_leftHeaderButton.onClick, ref _onPlaySoundOnButtonClickDelegate, HandleOnPlaySoundOnButtonClick);
        SetSingleButtonDelegate(_centralHeaderButton.onClick, ref _onPlaySoundOnButtonClickDelegate, HandleOnPlaySoundOnButtonClick);
        SetSingleButtonDelegate(_rightHeaderButton.onClick, ref _onPlaySoundOnButtonClickDelegate, HandleOnPlaySoundOnButtonClick);
    }

    void OnDisable()
    {
        if (_dailyTimer != null)
        {
            _dailyTimer.Stop();
            _dailyTimer = null;
        }

        if (_experimentalTabTimer != null)
        {
            _experimentalTabTimer.Stop();
            _experimentalTabTimer = null;
        }
    }

    /// <summary>
    /// Creates the delegate from actionHandler only on the first call, while the ref is null. Later
    /// calls reuse it and add it only to lists that lack it. With a null ref and a null handler,
    /// nothing is added.
    /// </summary>
    public static void SetSingleButtonDelegate(List<EventDelegate> onClickDelegates, ref EventDelegate nguiDelegate, EventDelegate.Callback actionHandler = null)
    {
        if (nguiDelegate == null && actionHandler != null)
        {
            nguiDelegate = new EventDelegate(actionHandler);
        }
        if (nguiDelegate != null && !onClickDelegates.Contains(nguiDelegate))
        {
            onClickDelegates.Add(nguiDelegate);
        }
    }

    public void SetView(KitchenDialogState state, KitchenItem item)
    {
        _currentDialogState = state;
        // Exactly one of the four views is active for these four states, and the player panels are
        // hidden only in FRIEND mode.
        _experimentView.gameObject.SetActive(state == KitchenDialogState.EXPERIMENTAL);
        _recipOfTheDayView.gameObject.SetActive(state == KitchenDialogState.RECIPE_OF_THE_DAY);
        _bookOfRecipesView.gameObject.SetActive(state == KitchenDialogState.COOK_BOOK);
        _kitchenFriendView.gameObject.SetActive(state == KitchenDialogState.FRIEND);

        _playerPanels.gameObject.SetActive(state != KitchenDialogState.FRIEND);

        Toolbox toolbox = MonoSingleton<Toolbox>.Instance;
        // The label reads opened over available experimental recipes for the current stage, for
        // example 4/10.
        List<KitchenRecipeType> recipeTypes = toolbox.AdminData.KitchenRecipeTypes.GetExperimentalRecipes(item.CurrentStageItem.KitchenStageType.Id);

        _recipesOpenedTabLabel.text = item.OpenedRecipeTypeIds.Count + "/" + recipeTypes.Count;

        // The old routine is stopped before the field is overwritten, so only the newest one
        // updates the labels.
        if (_experimentalTabTimer != null)
        {
            _experimentalTabTimer.Stop();
        }

        // Each tick recomputes the remaining stage time from the start time and duration and
        // writes it to both tab labels.
        _experimentalTabTimer = new TimerMonoRoutine(1, () =>
        {
            string stageTimer = TimeUtils.FormatTime(TimeUtils.CalculateTimeToFinish(item.CurrentStageItem.StartTime,
                item.CurrentStageItem.KitchenStageType.TimeDuration), 2);
            _experimentalTimerTabLabel.text = stageTimer;
            _experimentalTimerTabLabelClone.text = stageTimer;

        }, this);
        _experimentalTabTimer.Start();

        if (_dailyTimer != null)
        {
            _dailyTimer.Stop();
        }
        // The label is set right away so it is not blank before the first tick. The last argument
        // is a condition that becomes true once TimeLeftToRefresh reaches 0 or below.
        HandleOnUpdateDailyTimer(item.TimeLeftToRefresh);
        _dailyTimer = new TimerMonoRoutine(1, () => HandleOnUpdateDailyTimer(item.TimeLeftToRefresh), this, () => item.TimeLeftToRefresh <= 0);
        _dailyTimer.Start();



        // RECIPE_OF_THE_DAY gets no extra call here; the other three states refresh their own
        // view.
        switch (state)
        {
            case KitchenDialogState.EXPERIMENTAL:
                _experimentView.UpdateView();
                break;
            case KitchenDialogState.RECIPE_OF_THE_DAY:
                break;
            case KitchenDialogState.COOK_BOOK:
                _bookOfRecipesView.UpdateView();
                break;
            case KitchenDialogState.FRIEND:
                _kitchenFriendView.SetView(item.RecipeOfTheDayItems);
                break;
        }
    }

    public void SetBottomElements(List<ResourceItem> elems)
    {
        if (_elements == null)
        {
            _elements = new List<KitchenElementListElementView>(); _elementsGrid.GetComponentsInChildren(true, _elements);
        }
        Toolbox toolbox = MonoSingleton<Toolbox>.Instance;
        // Loops up to the larger of the two counts, but only existing views are used, so items
        // beyond the view count are not shown and views beyond the item count are hidden. Removing
        // the handler before adding it keeps one subscription per view. Example: 5 views and 3
        // items show 3 views and hide 2.
        for (int i = 0; i < _elements.Count || i < elems.Count; i++)
        {
            KitchenElementListElementView elem = null;
            elem = _elements.Count > i ? _elements[i] : null;
            if (elem != null)
            {
                bool shouldBeVisiable = i < elems.Count;
                elem.gameObject.SetActive(shouldBeVisiable);
                if (shouldBeVisiable)
                {
                    elem.SetResource(elems[i]);
                    elem.OnResourceClicked -= HandleOnElementResourceClicked;
                    elem.OnResourceClicked += HandleOnElementResourceClicked;
                }
            }
        }
        // Asks the grid to reposition its children after visibility changed.
        _elementsGrid.repositionNow = true;
    }

    public void SetBottomIngredients(List<ResourceItem> indgredients)
    {
        if (_ingredients == null)
        {
            _ingredients = new List<KitchenIngredientListElementView>(); _ingredientsGrid.GetComponentsInChildren(true, _ingredients);
        }

        // A null list hides every ingredient. The handler is removed from every view and re-added
        // only to visible ones, so hidden views raise nothing.
        for (int i = 0; i < _ingredients.Count; i++)
        {
            var ingred = _ingredients[i];
            bool shouldBeVisiable = indgredients != null && i < indgredients.Count;
            ingred.gameObject.SetActive(shouldBeVisiable);
            ingred.OnResourceClicked -= HandleOnResourceClicked;
            if (shouldBeVisiable)
            {
                ingred.SetResource(indgredients[i], true);
                ingred.OnResourceClicked += HandleOnResourceClicked;
            }
        }
        _ingredientsGrid.repositionNow = true;
    }


    void HandleOnElementResourceClicked(ResourceItem resource)
    {
        if (OnElementResourceClicked != null)
        {
            OnElementResourceClicked(resource.ResourceType);
        }
    }

    void HandleOnResourceClicked(ResourceItem resourceItem)
    {
        if (OnIngredientResourceClicked != null)
        {
            OnIngredientResourceClicked(resourceItem.ResourceType);
        }
    }

    /// <summary>
    /// This is public so other code can move the tab highlight; passing false updates the highlight
    /// without raising the event.
    /// </summary>
    public void HandleOnLeftButtonClicked(bool raiseEvent)
    {
        HandleTabsLighting(_leftHeaderButton);
        if (raiseEvent && OnHeaderLeftButtonClicked != null)
        {
            OnHeaderLeftButtonClicked();
        }
    }

    public void HandleOnCenterButtonClicked(bool raiseEvent)
    {
        HandleTabsLighting(_centralHeaderButton);
        if (raiseEvent && OnHeaderCenterButtonClicked != null)
        {
            OnHeaderCenterButtonClicked();
        }
    }

    public void HandleOnRightButtonClicked(bool raiseEvent)
    {
        HandleTabsLighting(_rightHeaderButton);
        if (raiseEvent && OnHeaderRightButtonClicked != null)
        {
            OnHeaderRightButtonClicked();
        }
    }

    /// <summary>
    /// The selected tab's labels get full white, and the others get white at half alpha. The shared
    /// list is cleared between buttons so each loop sees only its own labels.
    /// </summary>
    void HandleTabsLighting(UIButton currentButton)
    {
        Color highLight = Color.white;
        Color lowLight = new Color(1, 1, 1, 0.5f);

        var labels = new List<UILabel>();

        _leftHeaderButton.GetComponentsInChildren(true, labels);
        foreach (var item in labels)
        {
            item.color = _leftHeaderButton == currentButton ? highLight : lowLight;
        }
        labels.Clear();

        _centralHeaderButton.GetComponentsInChildren(true, labels);
        foreach (var item in labels)
        {
            item.color = _centralHeaderButton == currentButton ? highLight : lowLight;
        }
        labels.Clear();

        _rightHeaderButton.GetComponentsInChildren(true, labels);
        foreach (var item in labels)
        {
            item.color = _rightHeaderButton == currentButton ? highLight : lowLight;
        }
    }

    void HandleOnPlaySoundOnButtonClick()
    {
        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
    }

    /// <summary>
    /// Header clicks are blocked by disabling each header's BoxCollider2D. COOK_BOOK has no case
    /// here, so for that state only the headers change.
    /// </summary>
    public void Block(KitchenDialogState state, bool shouldBeBlocked)
    {
        _leftHeaderButton.GetComponent<BoxCollider2D>().enabled = !shouldBeBlocked;
        _rightHeaderButton.GetComponent<BoxCollider2D>().enabled = !shouldBeBlocked;
        _centralHeaderButton.GetComponent<BoxCollider2D>().enabled = !shouldBeBlocked;

        switch (state)
        {
            case KitchenDialogState.EXPERIMENTAL:
                KitchenExperimentView.Block(shouldBeBlocked);
                break;
            case KitchenDialogState.RECIPE_OF_THE_DAY:
                RecipOfTheDayView.Block(shouldBeBlocked);
                break;
            case KitchenDialogState.FRIEND:
                KitchenFriendView.Block(shouldBeBlocked);
                break;
        }
    }

    /// <summary>
    /// Hides only the views already collected by SetBottomElements or SetBottomIngredients; before
    /// either call, this does nothing.
    /// </summary>
    public void HideBottomResource()
    {
        if (_elements != null)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].gameObject.SetActive(false);
            }
        }
        if (_ingredients != null)
        {
            for (int i = 0; i < _ingredients.Count; i++)
            {
                _ingredients[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A positive value is formatted with a colon separator, and zero or below shows an ellipsis.
    /// </summary>
    void HandleOnUpdateDailyTimer(int timeToFinish)
    {
        if (timeToFinish > 0)
        {
            _dailyTimerLabel.text = TimeUtils.FormatTime(timeToFinish, 3, false, ":");
        }
        else
        {
            _dailyTimerLabel.text = "...";
        }
    }
}
