/*
 * Keeps one quest of the player, built from its server proto: the quest type looked up in admin
 * data, the phrase, the flags, the timing, the reward, and QuestTask objects that point back to
 * this quest. GiveResourcesForTask and CompleteQuest check local state, block the quest's dialog
 * through the static BlockDialog event and send a quest message. MarkAsWatched only sends, and the
 * ServerAnswer methods apply what the server confirmed. FeedFetchedData copies a fetched
 * instance's values onto this one and onto its tasks with matching Ids. While the quest is
 * limited, not completed and has time left, a timer listener re-adds itself and reports the
 * remaining time through OnTimeLeftUpdated.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Message;

namespace Assets.Entities
{
    /// <summary>
    /// An active quest of the player: its tasks, reward and time limit.
    /// </summary>
    public class QuestItem
    {
        /// <summary>
        /// Tasks are made once in the constructor; FeedFetchedData updates them in place and never
        /// adds or removes any.
        /// </summary>
        private readonly List<QuestTask> _tasks = new List<QuestTask>();
        /// <summary>
        /// Listener of the pending time-left tick, or null when none is pending.
        /// </summary>
        private TimerListener _timeLeftTimer;

        /// <summary>
        /// Static events pass the quest that raised them, so listeners can tell quests apart.
        /// </summary>
        public static event Action<QuestItem, int> OnTimeLeftUpdated;
        public static event Action<QuestItem> OnQuestWatched;
        public static event Action<QuestItem, bool> BlockDialog;

        /// <summary>
        /// Raised per instance, after the server confirmed the completion.
        /// </summary>
        public event Action<QuestItem> OnQuestCompleted;

        /// <summary>
        /// An unknown proto.Type is only logged and leaves QuestType null, so readers of QuestType
        /// must handle null. Each task gets this quest as its host.
        /// </summary>
        public QuestItem(QuestItem_Proto proto)
        {
            Id = proto.Id;
            QuestType questType = null;
            if (!Toolbox.Instance.AdminData.QuestTypes.Rows.TryGetValue(proto.Type, out questType))
            {
                SystemInformationController.Debug("Couldn't find QuestType of Id: " + proto.Type);
            }
            QuestType = questType;
            FillFromProto(proto);

            for (int i = 0; proto.Tasks != null && i < proto.Tasks.Count; i++)
            {
                _tasks.Add(new QuestTask(proto.Tasks[i], this));
            }
        }

        #region Properties
        public long Id { get; private set; }

        public QuestType QuestType { get; private set; }

        public string CharTopPhrase { get; private set; }

        public bool IsCompleted { get; private set; }

        public bool IsReviewed { get; private set; }

        public int StartTime { get; private set; }

        public int AvailableInSeconds { get; private set; }

        public List<Requirement> Reward { get; private set; }

        public bool IsDialogBlockedForThisQuest { get; private set; }

        public bool IsLimited
        {
            // A quest with AvailableInSeconds of 0 or less has no time limit.
            get { return AvailableInSeconds > 0; }
        }

        public int TimeToFinish
        {
            // Gives 0 for an unlimited quest; for a limited one TimeUtils works it out from
            // StartTime and the limit.
            get { return IsLimited ? TimeUtils.CalculateTimeToFinish(StartTime, AvailableInSeconds) : 0; }
        }

        public bool IsAllTasksCompleted
        {
            get
            {
                // Returns true for a quest with no tasks.
                for (int i = 0; i < _tasks.Count; i++)
                {
                    if (!_tasks[i].IsCompleted)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion

        #region Data
        private void FillFromProto(QuestItem_Proto proto)
        {
            CharTopPhrase = proto.CharacterPhrase;
            IsCompleted = proto.IsCompleted;
            IsReviewed = proto.IsReviewed;
            StartTime = proto.StartTime;
            AvailableInSeconds = proto.AvailableInSeconds;

            // Reward gets a new list each time, so a missing proto reward gives an empty list, not
            // null.
            Reward = new List<Requirement>();
            for (int i = 0; proto.Reward != null && i < proto.Reward.Count; i++)
            {
                Reward.Add(new Requirement(proto.Reward[i]));
            }
        }

        public List<QuestTask> GetActualTasks()
        {
            // Returns the live list itself, so callers that change it change this quest's tasks.
            return _tasks;
        }

        /// <summary>
        /// Count of completed tasks [0] and of all tasks [1].
        /// </summary>
        public int[] GetTasksDoneState()
        {
            // E.g. tasks [done, open, done] give {2, 3}.
            int done = 0;
            for (int i = 0; i < _tasks.Count; i++)
            {
                if (_tasks[i].IsCompleted)
                {
                    done++;
                }
            }
            return new[] { done, _tasks.Count };
        }

        public QuestTask FindTask(int taskId)
        {
            // First task with the Id, or null.
            return _tasks.Find(x => x.Id == taskId);
        }

        public void FeedFetchedData(QuestItem quest)
        {
            // A fetched instance with another Id is ignored. Reward takes the fetched list by
            // reference. Fetched tasks with no local match are skipped, and local tasks missing
            // from the fetch keep their old state. The timer restarts so that a changed limit or
            // completion takes effect.
            if (quest.Id != Id)
            {
                return;
            }
            CharTopPhrase = quest.CharTopPhrase;
            IsCompleted = quest.IsCompleted;
            IsReviewed = quest.IsReviewed;
            StartTime = quest.StartTime;
            AvailableInSeconds = quest.AvailableInSeconds;
            Reward = quest.Reward;

            List<QuestTask> fetchedTasks = quest.GetActualTasks();
            for (int i = 0; i < fetchedTasks.Count; i++)
            {
                QuestTask task = FindTask(fetchedTasks[i].Id);
                if (task != null)
                {
                    task.FeedFetchedData(fetchedTasks[i]);
                }
            }
            StartTimeLeftTimer();
        }

        public void LinkTasks()
        {
            // Only unfinished tasks are linked to their targets, while UnlinkTasks unlinks every
            // task.
            for (int i = 0; i < _tasks.Count; i++)
            {
                if (!_tasks[i].IsCompleted)
                {
                    _tasks[i].LinkTarget();
                }
            }
            StartTimeLeftTimer();
        }

        public void UnlinkTasks()
        {
            for (int i = 0; i < _tasks.Count; i++)
            {
                _tasks[i].UnLinkTarget();
            }
            StopTimeLeftTimer();
        }
        #endregion

        #region Timer
        private void StartTimeLeftTimer()
        {
            // Stopping first keeps at most one pending listener per quest, so repeated LinkTasks
            // or FeedFetchedData calls do not stack timers.
            StopTimeLeftTimer();
            if (IsLimited && !IsCompleted && TimeToFinish > 0)
            {
                _timeLeftTimer = TimerDispatcher.Instance.AddListner(1, UpdateTimeLeft);
            }
        }

        private void StopTimeLeftTimer()
        {
            if (_timeLeftTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_timeLeftTimer);
                _timeLeftTimer = null;
            }
        }

        private void UpdateTimeLeft()
        {
            // The fired listener is dropped and re-added only while time remains. The last event
            // therefore reports a value of 0 or less, and no further tick follows it.
            _timeLeftTimer = null;
            int timeLeft = TimeToFinish;
            if (timeLeft > 0)
            {
                _timeLeftTimer = TimerDispatcher.Instance.AddListner(1, UpdateTimeLeft);
            }
            if (OnTimeLeftUpdated != null)
            {
                OnTimeLeftUpdated(this, timeLeft);
            }
        }
        #endregion

        #region Actions
        public void MakeDialogBlock(bool shouldBeBlocked)
        {
            // The flag is stored so that a dialog opened later can restore the block through
            // Instantiate.
            IsDialogBlockedForThisQuest = shouldBeBlocked;
            if (BlockDialog != null)
            {
                BlockDialog(this, shouldBeBlocked);
            }
        }

        public void MarkAsWatched()
        {
            // IsReviewed turns true only in WatchQuestServerAnswer, so each call made before the
            // answer arrives sends another query.
            if (IsReviewed)
            {
                return;
            }
            WatchQuestServerQuery();
        }

        public void GiveResourcesForTask(QuestTask task)
        {
            // Only an open PayResource task is paid. Without the toll, the not-enough-resources
            // dialog opens with no follow-up action. Nothing is spent here; the dialog stays
            // blocked until an answer handler unblocks it.
            if (task.IsCompleted || task.TargetType != QuestTaskTarget.PayResource)
            {
                return;
            }
            if (!Toolbox.Instance.RequirementsManager.Has(task.Toll))
            {
                Toolbox.Instance.RequirementsManager.ShowDialogNotEnoughResources(new List<Requirement> { task.Toll }, null, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
                return;
            }
            MakeDialogBlock(true);
            GiveResourcesQuestTaskServerQuery(task.Id);
        }

        public void CompleteQuest()
        {
            // Same condition as the claim button's visibility; the dialog stays blocked until
            // CompleteQuestServerAnswer unblocks it.
            if (IsCompleted || !IsAllTasksCompleted)
            {
                return;
            }
            MakeDialogBlock(true);
            CompleteQuestServerQuery();
        }
        #endregion

        #region Server queries
        private void WatchQuestServerQuery()
        {
            // Each query sends one QuestMessage_Proto on the QUEST module with its function and
            // the quest Id; the task query also sets TaskId.
            QuestMessage_Proto proto = new QuestMessage_Proto();
            proto.Function = QuestFunction.QUEST_WATCH;
            proto.QuestId = Id;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.QUEST, proto);
        }

        private void GiveResourcesQuestTaskServerQuery(int taskId)
        {
            QuestMessage_Proto proto = new QuestMessage_Proto();
            proto.Function = QuestFunction.QUEST_TASK_GIVE_RESOURCES;
            proto.QuestId = Id;
            proto.TaskId = taskId;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.QUEST, proto);
        }

        private void CompleteQuestServerQuery()
        {
            QuestMessage_Proto proto = new QuestMessage_Proto();
            proto.Function = QuestFunction.QUEST_COMPLETE_QUEST;
            proto.QuestId = Id;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.QUEST, proto);
        }
        #endregion

        #region Server answers
        public void WatchQuestServerAnswer()
        {
            IsReviewed = true;
            if (OnQuestWatched != null)
            {
                OnQuestWatched(this);
            }
        }

        public void GiveResourcesQuestTaskServerAnswer(int taskId)
        {
            // An unknown task Id is logged and the dialog is unblocked here.
            QuestTask task = FindTask(taskId);
            if (task == null)
            {
                SystemInformationController.Debug("Quest " + Id + " has no task " + taskId);
                MakeDialogBlock(false);
                return;
            }
            // The task's own completion spends the toll it was linked with.
            task.CollectTaskRewardServerAnswer();
        }

        public void CompleteQuestServerAnswer()
        {
            // The quest is marked completed and its tasks are unlinked before the reward is
            // collected. MakeDialogBlock(false) runs while the dialog is still open, before
            // OnQuestCompleted makes it close.
            IsCompleted = true;
            UnlinkTasks();
            for (int i = 0; Reward != null && i < Reward.Count; i++)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(Reward[i], UnityEngine.Vector3.zero, false);
            }
            MakeDialogBlock(false);
            if (OnQuestCompleted != null)
            {
                OnQuestCompleted(this);
            }

            // QuestType is null for an unknown type, so it is checked before TalkAfter is read.
            if (QuestType != null && QuestType.TalkAfter.Count > 0)
            {
                TalkController talk = TalkController.CreateDialog(new TalkDialogItem(QuestType.TalkAfter));
                talk.Instantiate();
            }
            // All four completion stages are confirmed on every completion, and then the quest
            // list is fetched again.
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_QuestComplete_1);
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_QuestComplete_2);
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_QuestComplete_3);
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_QuestComplete_4);
            Toolbox.Instance.PlayerObserverData.QuestItems.Fetch();
        }
        #endregion
    }
}
