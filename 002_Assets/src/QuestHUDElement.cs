/*
 * Drives one HUD slot for a quest. It shows a time-left label for limited quests, passes the quest
 * to its character icon, and opens a cloud announcing task progress once a task has newly
 * completed. SetEntireQuestData compares the incoming quest with the previous one and with the
 * saved completed-task Ids to decide whether the cloud is due. It then re-subscribes to the
 * quest's completion event, which hides the whole slot. Clicking the icon closes an open cloud,
 * and disabling the slot hides it.
 */
using Assets.Common;
using Assets.Entities;
using System.Collections.Generic;
using UnityEngine;

public class QuestHUDElement : MonoBehaviour
{
    [SerializeField]
    private QuestCharIconView _charIcon;

    private Animator _animator;

    [SerializeField]
    private QuestHUDElementCloudView _cloud;

    [SerializeField]
    private GameObject _limitedQuestParent;

    [SerializeField]
    private UILabel _timeLeft;

    [SerializeField]
    private UILabel _cloudText;

    private QuestItem _quest;
    /// <summary>
    /// Holds the Ids of tasks that were already completed when the quest was last set. A task
    /// completed since then re-arms the cloud.
    /// </summary>
    private List<int> _previousCompletedTasks = new List<int>();

    public QuestCharIconView CharIcon
    {
        get
        {
            return _charIcon;
        }
    }

    public bool PopUpAnimationPlayed
    {
        get;
        private set;
    }

    public QuestItem Quest
    {
        get
        {
            return _quest;
        }
    }

    public bool IsCloudShownForCurrentQuest
    {
        get;
        private set;
    }

    private void Awake()
    {
        // Removing the handler before adding it keeps it from being attached twice.
        CharIcon.OnClicked -= HandleOnCharIconClicked;
        CharIcon.OnClicked += HandleOnCharIconClicked;
        // The animator sits on the icon's object, and PlayPopUpAnimation depends on it being found
        // here.
        _animator = CharIcon.GetComponent<Animator>();
    }

    private void OnDisable()
    {
        _cloud.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (_quest != null)
        {
            _quest.OnQuestCompleted -= HandleOnQuestCompleted;
        }
    }

    private void UpdateView(bool allCharViesHaveNullQuests)
    {
        if (_quest == null)
        {
            return;
        }

        SetTimeLeftLabel(_quest.TimeToFinish);

        // The cloud opens at most once per quest until SetEntireQuestData clears the flag. It is
        // not opened from here while every char view has a null quest.
        if (!IsCloudShownForCurrentQuest && !allCharViesHaveNullQuests)
        {
            ShowCloud();
        }

        CharIcon.SetEntireQuestData(_quest);
    }

    public void SetEntireQuestData(QuestItem quest, bool allCharViesHaveNullQuests)
    {
        // A different quest, or no quest, resets the flag. For the same quest, the flag resets
        // only if some task is now completed that is missing from the saved list. For example,
        // with {3} saved and tasks 3 and 7 now done, task 7 re-arms the cloud.
        if (_quest == null || (quest == null || _quest.Id != quest.Id))
        {
            IsCloudShownForCurrentQuest = false;
        }
        else if (quest != null && _quest != null && quest.Id == _quest.Id)
        {
            var tasks = _quest.GetActualTasks();
            for (int i = 0; tasks != null && i < tasks.Count; i++)
            {
                bool result = tasks[i].IsCompleted && !_previousCompletedTasks.Contains(tasks[i].Id);
                if (result)
                {
                    IsCloudShownForCurrentQuest = false;
                    break;
                }
            }
        }

        // The old quest is unhooked before it is replaced, so its completion no longer hides this
        // slot.
        if (_quest != null)
        {
            _quest.OnQuestCompleted -= HandleOnQuestCompleted;
        }

        _quest = quest;
        _previousCompletedTasks.Clear();
        if (_quest != null)
        {
            var tasks = _quest.GetActualTasks();
            for (int i = 0; tasks != null && i < tasks.Count; i++)
            {
                if (tasks[i].IsCompleted)
                {
                    _previousCompletedTasks.Add(tasks[i].Id);
                }
            }

            // With no completed task there is nothing to announce, so the cloud is marked as
            // already shown even if it was just reset above.
            if (_previousCompletedTasks.Count == 0)
            {
                IsCloudShownForCurrentQuest = true;
            }

            _quest.OnQuestCompleted -= HandleOnQuestCompleted;
            _quest.OnQuestCompleted += HandleOnQuestCompleted;
        }

        // When every char view has a null quest, the cloud is suppressed for this quest.
        IsCloudShownForCurrentQuest |= allCharViesHaveNullQuests;
        UpdateView(allCharViesHaveNullQuests);
    }

    public void SetTimeLeftLabel(int secondsLeft)
    {
        // The label shows only for limited, unfinished quests with time remaining. Otherwise its
        // parent is hidden and the text is left unchanged.
        bool shouldBeActive = _quest.IsLimited && secondsLeft > 0 && !_quest.IsAllTasksCompleted;
        _limitedQuestParent.SetActive(shouldBeActive);

        if (shouldBeActive)
        {
            _timeLeft.text = TimeUtils.FormatTime(secondsLeft, 2, true, " ");
        }
    }

    private void ShowCloud()
    {
        _cloud.gameObject.SetActive(true);
        IsCloudShownForCurrentQuest = true;

        int[] tasksDone = _quest.GetTasksDoneState();
        // Prints the first two entries of the done-state array as "a/b" under the localized
        // heading, so {2, 5} gives "2/5".
        _cloudText.text = Localization.Get("Text_quest_task_done", true) + "\n " + tasksDone[0] + "/" + tasksDone[1];

        MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("questtaskcomplete");
    }

    public void PlayPopUpAnimation()
    {
        _animator.Play("PopUpNewQuest");
    }

    private void HandleOnQuestCompleted(QuestItem quest)
    {
        // Only the quest this slot currently shows can hide it.
        if (_quest != null && _quest.Id == quest.Id)
        {
            gameObject.SetActive(false);
        }
    }

    private void HandleOnCharIconClicked(QuestItem quest)
    {
        // Clicking the icon while its cloud is open closes the cloud early, without waiting for
        // the auto-close.
        if (_quest != null && _quest.Id == quest.Id && _cloud.IsCloudOpened)
        {
            _cloud.Close();
        }
    }
}
