/*
 * Shows one quest task in the quest dialog: its description, one icon, an amount, and the go-to
 * and give-resources buttons. SetTask binds the view to a task and subscribes to that task's
 * BlockGoToButton event. The static OnTaskViewMustBeUpdated event refreshes the view only when it
 * concerns the bound task. Button presses are passed on through static events rather than handled
 * here.
 */
using System;
using UnityEngine;
using Assets.NGUIUtils;
using Assets.Entities;

public class QuestTaskDialogView : MonoBehaviour
{
    [SerializeField] private UIWidget _itemIconParent;
    [SerializeField] private UISprite _itemIcon;
    [SerializeField] private UIWidget _bigIconParent;
    [SerializeField] private UISprite _relatedIcon;
    [SerializeField] private GameObject _counterParent;
    [SerializeField] private UILabel _itemAmountLabel;
    [SerializeField] private GameObject _nonCompletedStuff;
    [SerializeField] private UIButton _giveResourcesButton;
    [SerializeField] private GameObject _completedStuff;
    [SerializeField] private string _gotoLabelKeyNormal;
    [SerializeField] private string _gotoLabelKeyHome;
    [SerializeField] private UIButton _gotoButton;
    [SerializeField] private UILabel _description;

    public static event Action<UIButton, QuestTask> OnGoToButtonClicked;
    public static event Action<QuestTask> OnPayResourceClicked;

    private QuestTask _task;

    /// <summary>
    /// The previous task's handler is removed first, so a reused view reacts only to its current
    /// task.
    /// </summary>
    public void SetTask(QuestTask task)
    {
        if (_task != null)
            _task.BlockGoToButton -= BlockGoToButton;

        _task = task;
        _task.BlockGoToButton += BlockGoToButton;

        UpdateView();
    }

    private void UpdateView()
    {
        // Inactive views and views with no task are not refreshed.
        if (!isActiveAndEnabled || _task == null)
            return;

        _completedStuff.SetActive(_task.IsCompleted);
        _nonCompletedStuff.SetActive(!_task.IsCompleted);

        // For an unfinished task, the go-to button is hidden once the reward can be collected.
        if (!_task.IsCompleted)
            _gotoButton.gameObject.SetActive(!_task.CanCollectReward);

        string generalString, detailedString;
        _task.GetGeneralAndDetailedFinalStrings(out generalString, out detailedString);

        _description.text = detailedString;

        string objectSpriteName, relatedSpriteName, itemAmountString;
        _task.GetTaskPanelIconsData(out objectSpriteName, out relatedSpriteName, out itemAmountString);
        // At most one icon is shown: a related sprite name, if present, goes into _itemIcon;
        // otherwise an object sprite name goes into _relatedIcon.
        bool hasObjectSprite = !string.IsNullOrEmpty(relatedSpriteName);
        bool hasRelatedSprite = !hasObjectSprite && !string.IsNullOrEmpty(objectSpriteName);
        bool hasAmount = !string.IsNullOrEmpty(itemAmountString);
        _itemIcon.gameObject.SetActive(hasObjectSprite);
        _relatedIcon.gameObject.SetActive(hasRelatedSprite);
        _counterParent.SetActive(hasAmount);

        if (hasObjectSprite)
        {
            _itemIcon.SetSprite(relatedSpriteName);
            _itemIcon.SetSpriteDimentionsToFitWidget(_itemIconParent);
        }
        if (hasRelatedSprite)
        {
            _relatedIcon.SetSprite(objectSpriteName);
            _relatedIcon.SetSpriteDimentionsToFitWidget(_bigIconParent);
        }
        if (hasAmount)
            _itemAmountLabel.text = itemAmountString;

        // Offered only for pay-resource tasks, and only when the player has the toll.
        bool shouldBeGiveResourcesButtonActive = _task.TargetType == QuestTaskTarget.PayResource && Toolbox.Instance.RequirementsManager.Has(_task.Toll);
        _giveResourcesButton.gameObject.SetActive(shouldBeGiveResourcesButtonActive);
        // Reapplies the go-to button state, which also takes the tutorial stage into account.
        BlockGoToButton(Toolbox.Instance.TutorialManager.IsTutorialStageNow);
    }

    private void HandleOnTaskChanged(QuestTask task)
    {
        // The event is raised for every task, so updates for other tasks are ignored.
        if (_task == null || !task.Equals(_task))
            return;

        UpdateView();
    }

    private void HandleOnGoToButtonClicked()
    {
        if (OnGoToButtonClicked != null)
            OnGoToButtonClicked(_gotoButton, _task);
        Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
    }

    private void HandleOnGiveResourcesClicked()
    {
        // Hidden at once, so a second press before the next refresh has no button to hit.
        _giveResourcesButton.gameObject.SetActive(false);

        if (_task != null && _task.TargetType == QuestTaskTarget.PayResource)
            if (OnPayResourceClicked != null)
                OnPayResourceClicked(_task);
    }

    void Awake()
    {
        QuestTask.OnTaskViewMustBeUpdated += HandleOnTaskChanged;

        // Clearing before adding keeps exactly one handler on each button.
        _gotoButton.onClick.Clear();
        _gotoButton.onClick.Add(new EventDelegate(HandleOnGoToButtonClicked));

        _giveResourcesButton.onClick.Clear();
        _giveResourcesButton.onClick.Add(new EventDelegate(HandleOnGiveResourcesClicked));
    }

    void OnDestroy()
    {
        // Unsubscribing from the static event stops it from calling into a destroyed view.
        QuestTask.OnTaskViewMustBeUpdated -= HandleOnTaskChanged;

        if (_task != null)
            _task.BlockGoToButton -= BlockGoToButton;

        _gotoButton.onClick.Clear();
    }

    /// <summary>
    /// The button is enabled only when it is not blocked and no tutorial stage is running; a null
    /// button is skipped.
    /// </summary>
    private void BlockGoToButton(bool shouldBeBlocked)
    {
        if (_gotoButton != null)
            _gotoButton.EnableButton(!shouldBeBlocked && !Toolbox.Instance.TutorialManager.IsTutorialStageNow);
    }
}
