/*
 * Shows one quest in a dialog. On Instantiate it fills the title, the character, the task rows and
 * the reward cells from the QuestItem held in its QuestDetailDialogItem, then subscribes to task
 * and quest events. Most of these events are static and fire for every quest, so each handler
 * first compares the event's quest Id with the shown quest. Paying a toll and claiming the reward
 * are handed to QuestItem, which blocks the dialog while the server answers. BlockDialog then
 * unblocks it, task updates redraw the reward, and OnQuestCompleted closes it; UnLinkEvents
 * removes each subscription that LinkEvents adds.
 */
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Dialog with the tasks and the reward of one quest: pays resources for a task,
    /// leads to a task's place and claims the reward once every task is done.
    /// </summary>
    public class QuestDetailDialogController : DialogController
    {
        /// <summary>
        /// Private, so outside code gets a dialog through CreateDialog; the prefab is loaded from
        /// Resources by name.
        /// </summary>
        private QuestDetailDialogController(QuestDetailDialogItem item)
            : base(item, Toolbox.Instance.UserInterfacesManagerController)
        {
            Prefab = Resources.Load<GameObject>("QuestDetailDialog");
        }

        /// <summary>
        /// The base view cast to this dialog's view type; the cast gives null for a view of any
        /// other type.
        /// </summary>
        private QuestDetailDialogView _view
        {
            get { return _uniView as QuestDetailDialogView; }
        }

        /// <summary>
        /// Read from the item on every access, so replacing QuestDetailDialogItem.Quest changes
        /// what later calls act on.
        /// </summary>
        private QuestItem _quest
        {
            get { return (Item as QuestDetailDialogItem).Quest; }
        }

        /// <summary>
        /// Keeps a single quest detail dialog. When one is already open, its item is pointed at the
        /// new quest and that same controller is returned; otherwise a new controller is made.
        /// Instantiate is not called here.
        /// </summary>
        public static QuestDetailDialogController CreateDialog(QuestItem quest)
        {
            QuestDetailDialogController result = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(QuestDetailDialogController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(QuestDetailDialogController)) as QuestDetailDialogController;
                (result.Item as QuestDetailDialogItem).Quest = quest;
            }
            else
            {
                result = new QuestDetailDialogController(new QuestDetailDialogItem(quest));
            }
            return result;
        }

        /// <summary>
        /// Filling, linking and blocking run only when the base instantiation succeeded, because
        /// they need the view. Blocking last restores a block still set on the quest, e.g. after a
        /// pay or complete query that has not been answered yet.
        /// </summary>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                Fill(new DialogView.Settings(true, false));
                LinkEvents();
                Block(_quest.IsDialogBlockedForThisQuest);
            }
            return result;
        }

        #region Events
        /// <summary>
        /// The task events and BlockDialog are static, so this dialog hears them for every quest
        /// and the handlers filter by Id; OnQuestCompleted belongs to the shown quest's instance.
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();
            QuestTaskDialogView.OnPayResourceClicked += HandleOnPayResourceClicked;
            QuestTaskDialogView.OnGoToButtonClicked += HandleOnGoToButtonClicked;
            QuestTask.OnTaskViewMustBeUpdated += HandleOnTaskChanged;
            QuestItem.BlockDialog += HandleOnBlockDialog;
            _quest.OnQuestCompleted += HandleOnQuestCompleted;
            // The claim button plays the click sound and asks the quest to complete; CompleteQuest
            // ignores the click unless every task is done and the quest is not completed yet.
            _view.ClaimRewardButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                _quest.CompleteQuest();
            }));
        }

        public override void UnLinkEvents()
        {
            QuestTaskDialogView.OnPayResourceClicked -= HandleOnPayResourceClicked;
            QuestTaskDialogView.OnGoToButtonClicked -= HandleOnGoToButtonClicked;
            QuestTask.OnTaskViewMustBeUpdated -= HandleOnTaskChanged;
            QuestItem.BlockDialog -= HandleOnBlockDialog;
            _quest.OnQuestCompleted -= HandleOnQuestCompleted;
            // Clear removes the lambda added in LinkEvents, which has no reference it could be
            // removed by.
            _view.ClaimRewardButton.onClick.Clear();
            base.UnLinkEvents();
        }

        private void HandleOnPayResourceClicked(QuestTask task)
        {
            // Only tasks of the shown quest are paid; GiveResourcesForTask checks the task's type,
            // its completion and the player's resources.
            if (task.HostQuest.Id == _quest.Id)
            {
                _quest.GiveResourcesForTask(task);
            }
        }

        private void HandleOnGoToButtonClicked(UIButton button, QuestTask task)
        {
            if (task.HostQuest.Id != _quest.Id)
            {
                return;
            }
            // The location is read before Close. Value 0 while friend mode is active calls GoHome,
            // and value 1 outside friend mode opens the friends dialog. Any other combination,
            // e.g. 0 outside friend mode, only closes this dialog.
            int requiredLocation = task.GetRequiredLocation();
            Close();
            if (requiredLocation == 0 && Toolbox.Instance.isFriendModeActive)
            {
                Toolbox.Instance.GoHome();
            }
            else if (requiredLocation == 1 && !Toolbox.Instance.isFriendModeActive)
            {
                FriendsDialogController friendsDialog = FriendsDialogController.CreateDialog(new FriendsDialogItem(), Toolbox.Instance.UserInterfacesManagerController);
                friendsDialog.Instantiate();
            }
        }

        private void HandleOnTaskChanged(QuestTask task)
        {
            // A task change can make all tasks done, so the reward cells and the claim button are
            // rebuilt; the task rows themselves are not rebuilt here.
            if (task.HostQuest.Id == _quest.Id)
            {
                FillReward();
            }
        }

        private void HandleOnBlockDialog(QuestItem quest, bool shouldBeBlocked)
        {
            if (quest.Id == _quest.Id)
            {
                Block(shouldBeBlocked);
            }
        }

        private void HandleOnQuestCompleted(QuestItem quest)
        {
            // Closes for any quest passed in, since this handler is attached only to the shown
            // quest's own event.
            Close();
        }
        #endregion

        #region View
        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            FillQuest();
        }

        private void FillQuest()
        {
            // Title and character icon are set only when the quest type and its character are
            // known; the phrase is localized by key either way.
            QuestType questType = _quest.QuestType;
            if (questType != null)
            {
                _view.TitleView.Title.SetKey(questType.Title);
                CharacterType character = questType.Character;
                if (character != null)
                {
                    _view.CharacterIcon.SetSprite(character.SpriteForWorldMap);
                }
            }
            _view.CharacterPhraseLabel.text = Localization.Get(_quest.CharTopPhrase);

            var tasks = _quest.GetActualTasks();
            // The task grid is emptied and rebuilt with one row per task, then repositioned before
            // the reward is filled.
            ClearGrid(_view.TasksGrid);
            for (int i = 0; i < tasks.Count; i++)
            {
                NGUITools.AddChild(_view.TasksGrid.gameObject, _view.TaskPrefab).GetComponent<QuestTaskDialogView>().SetTask(tasks[i]);
            }
            _view.TasksGrid.repositionNow = true;
            FillReward();
        }

        private void FillReward()
        {
            // Each reward cell gets the all-done flag and whether it is the first cell. A null
            // reward list leaves the grid empty.
            bool allDone = _quest.IsAllTasksCompleted;
            ClearGrid(_view.RewardsGrid);
            for (int i = 0; _quest.Reward != null && i < _quest.Reward.Count; i++)
            {
                NGUITools.AddChild(_view.RewardsGrid.gameObject, _view.RewardPrefab).GetComponent<QuestRewardBigCellView>().SetView(_quest.Reward[i], allDone, i == 0);
            }
            _view.RewardsGrid.repositionNow = true;
            // The claim button shows only when every task is done and the quest is not completed;
            // a quest with no tasks counts as all done.
            _view.ClaimRewardButton.gameObject.SetActive(allDone && !_quest.IsCompleted);
        }

        private static void ClearGrid(UIGrid grid)
        {
            // Children are destroyed from the last index down. Object.Destroy takes effect at the
            // end of the frame, so childCount does not drop during the loop.
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(grid.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Blocks the view, disables the claim button and blocks each task's go-to button, or
        /// undoes all three when willBeBlocked is false.
        /// </summary>
        private void Block(bool willBeBlocked)
        {
            _view.Block(willBeBlocked);
            _view.ClaimRewardButton.EnableButton(!willBeBlocked);
            var tasks = _quest.GetActualTasks();
            for (int i = 0; i < tasks.Count; i++)
            {
                tasks[i].MakeGoToButtonBlock(willBeBlocked);
            }
        }
        #endregion
    }
}
