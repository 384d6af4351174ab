/*
 * Keeps the client-side state of a placed wheel of fortune and runs its cycle of arrival, use and
 * leaving against the server. CalculateData derives availability and schedules two TimerDispatcher
 * listeners: one requests a new wheel when the wait between uses ends, and the other closes the
 * stay window. Each outgoing request is paired with MakeBlock(true) and sent through
 * RPCDispatcher. The public ServerAnswer methods then apply the server's values to cells, start
 * time and reward index, and raise events for the scene controller and dialogs.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Arch.Interop;

namespace Assets.Entities
{
    public class WheelOfFortuneItem : Item, ICalculate
    {
        #region Events
        /// <summary>
        /// Raised by MakeControllerUpdate so the scene view can refresh.
        /// </summary>
        public event Action UpdateSceneController;
        /// <summary>
        /// Raised when the stay window ends, so an open wheel dialog closes.
        /// </summary>
        public event Action ForceClosingDialog;
        public event Action ForceOpeningDialog;
        /// <summary>
        /// Raised after a spin answer has stored the selected cell index.
        /// </summary>
        public event Action RewardSelected;
        /// <summary>
        /// Raised after a new-wheel answer, even when that answer carried no cells.
        /// </summary>
        public event Action WheelIsArrived;
        /// <summary>
        /// Carries the new value each time MakeBlock changes IsBlocked.
        /// </summary>
        public event Action<bool> Block;
        #endregion

        #region Fields & Properties
        public int Id
        {
            get;
            set;
        }
        public WheelOfFortuneType Type
        {
            get;
            private set;
        }
        public Vector3 Position
        {
            get;
            set;
        }
        public int CountOfStars
        {
            get;
            set;
        }
        /// <summary>
        /// Start of the current wait. TimeUtils combines it with Type.TimeBetweenUse to get
        /// TimeBeforeNextFreeUsage. Only server answers change it after construction.
        /// </summary>
        public int StartTimeBetweenUse
        {
            get;
            private set;
        }
        public int CountOfRollAttemtsUsed
        {
            get;
            set;
        }
        public List<WheelOfFortuneCellItem> Cells
        {
            get;
            private set;
        }
        public int CountOfFreeSpins
        {
            get;
            set;
        }
        public bool EverydayFreeSpinSpent
        {
            get;
            set;
        }
        /// <summary>
        /// Index into Cells of the cell the server chose. It is -1 until a spin answer arrives.
        /// </summary>
        public int IndexOfSelectedReward
        {
            get;
            private set;
        }
        #endregion

        #region Additional variables
        /// <summary>
        /// Returns null while the index is -1 or falls outside Cells, for example after a new wheel
        /// has replaced the list.
        /// </summary>
        public WheelOfFortuneCellItem CellWithReward
        {
            get
            {
                if ((IndexOfSelectedReward >= 0) && (IndexOfSelectedReward < Cells.Count))
                {
                    return Cells[IndexOfSelectedReward];
                }
                return null;
            }
        }
        /// <summary>
        /// Only recomputed when SetAvaliabilityOfWheel runs, not as time passes.
        /// </summary>
        public bool IsWheelAwaliable;

        /// <summary>
        /// Recomputed on every read, so two reads taken at different moments can differ.
        /// </summary>
        public int TimeBeforeNextFreeUsage
        {
            get
            {
                return TimeUtils.CalculateTimeToFinish(StartTimeBetweenUse, Type.TimeBetweenUse);
            }
        }
        public bool IsBlocked
        {
            get;
            private set;
        }
        /// <summary>
        /// Fires AskForNewWheel when the wait ends. The reference is kept so the listener can be
        /// removed before a replacement is added.
        /// </summary>
        private TimerListener _timerBetweenFreeUsage;
        /// <summary>
        /// Fires WheelShouldStartLeaving when the stay window after use ends.
        /// </summary>
        private TimerListener _timerBeforeFlyAway;
        #endregion

        #region Constructor
        public WheelOfFortuneItem(WheelOfFortuneItem_Proto wheelOfFortune)
        {
            Id = wheelOfFortune.Id;
            // The type comes from the shared admin data, not from the proto.
            Type = Toolbox.Instance.AdminData.WheelOfFortuneType;
            Position = new Vector3(wheelOfFortune.Position);
            CountOfStars = wheelOfFortune.CountOfStars;
            CountOfRollAttemtsUsed = wheelOfFortune.CountOfRollAttemtsUsed;
            StartTimeBetweenUse = wheelOfFortune.StartTimeBetweenUse;
            CountOfFreeSpins = wheelOfFortune.CountOfFreeSpins;
            EverydayFreeSpinSpent = wheelOfFortune.EverydayFreeSpinSpent;
            Cells = new List<WheelOfFortuneCellItem>();
            // Each cell resolves its type from the admin table, so a proto with an unknown cell
            // type throws here.
            for (int i = 0; i < wheelOfFortune.Cells.Count; i++)
            {
                Cells.Add(new WheelOfFortuneCellItem(wheelOfFortune.Cells[i]));
            }
            IndexOfSelectedReward = -1;
        }
        #endregion Constructor
        #region Calculating
        /// <summary>
        /// Entry point from ICalculate. It sets availability, then either schedules the timers or,
        /// if the wait is already over, asks for a new wheel at once.
        /// </summary>
        public void CalculateData()
        {
            SetAvaliabilityOfWheel();
            SetWheelTimer();
        }
        private void SetAvaliabilityOfWheel()
        {
            // Example: with TimeBetweenUse 3600 and TimeStayAfterUse 600 the threshold is 3000. A
            // remaining time of 3200 counts as available, 2000 does not, and 0 or less does.
            IsWheelAwaliable = Type.IsAvailable && ((TimeBeforeNextFreeUsage <= 0) || (TimeBeforeNextFreeUsage > Type.TimeWhenWheelUnawaliable));
        }
        private void SetWheelTimer()
        {
            // Read once so that both timers are based on the same remaining time.
            var time = TimeBeforeNextFreeUsage;
            if (time > 0)
            {
                // The old listener is removed first so repeated calls do not leave several timers
                // that each fire AskForNewWheel.
                if (_timerBetweenFreeUsage != null)
                {
                    TimerDispatcher.Instance.RemoveListener(_timerBetweenFreeUsage);
                }
                _timerBetweenFreeUsage = TimerDispatcher.Instance.AddListner(time, AskForNewWheel);
                // Remaining time minus the threshold is the time left in the stay window. Example:
                // 3200 remaining with a threshold of 3000 gives a 200 timer. 2000 remaining gives
                // -200, so no leaving timer is added because the wheel is already past its stay.
                var timerBeforeFlyAwayDuration = time - Type.TimeWhenWheelUnawaliable;
                if (timerBeforeFlyAwayDuration > 0)
                {
                    if (_timerBeforeFlyAway != null)
                    {
                        TimerDispatcher.Instance.RemoveListener(_timerBeforeFlyAway);
                    }
                    _timerBeforeFlyAway = TimerDispatcher.Instance.AddListner(timerBeforeFlyAwayDuration, WheelShouldStartLeaving);
                }
            }
            else
            {
                // The wait is already over, so a new wheel is requested right away.
                AskForNewWheel();
            }
        }
        /// <summary>
        /// Availability is recomputed first, so the controller update and the closing dialog both
        /// see the wheel as unavailable.
        /// </summary>
        private void WheelShouldStartLeaving()
        {
            SetAvaliabilityOfWheel();
            MakeControllerUpdate();
            if (ForceClosingDialog != null)
            {
                ForceClosingDialog();
            }
        }
        #endregion Calculating

        #region Misc
        public WheelOfFortuneSceneController GetController()
        {
            return new WheelOfFortuneSceneController(this, Toolbox.Instance.SceneController);
        }
        public WheelOfFortuneDialogItem AsDialogItem()
        {
            return new WheelOfFortuneDialogItem(this);
        }
        /// <summary>
        /// Example: at level 5, with 3 stars and BaseJackpotCoef 10, c_1 is 4 and the step count is
        /// 1, giving 10*6*4 - 4*1*50 = 40. One star gives BaseJackpotCoef*(level+1).
        /// </summary>
        public int GetCountOfMoneyForStar(int starsCount)
        {
            int level = Toolbox.Instance.PlayerObserverData.PlayerData.Level;
            // Level minus one, clamped to at least 1.
            int c_1 = level - 1 >= 1 ? level - 1 : 1;
            // Stars beyond the second; this is 0 for one or two stars.
            int starsCountInCurrentStep = starsCount - 2 >= 0 ? starsCount - 2 : 0;
            // The int cast truncates Math.Pow, so starsCount 0 gives 2^-1 = 0.5, which becomes 0,
            // and the result is 0.
            return Type.BaseJackpotCoef * (level + 1) * (int)Math.Pow(2, starsCount - 1) - c_1 * starsCountInCurrentStep * 50;
        }
        /// <summary>
        /// Sends the spin request, then blocks the wheel until AskForRewardServerAnswer unblocks
        /// it.
        /// </summary>
        public void AskForReward()
        {
            AskForRewardServerQuery();
            MakeBlock(true);
        }
        public void AskForRewardServerAnswer(int indexOfCell, int startTime)
        {
            MakeBlock(false);
            SetReward(indexOfCell);
            // The wait is restarted from the server's start time only when no roll attempts are
            // used yet and less than TimeStayAfterUse remains.
            if ((CountOfRollAttemtsUsed == 0) && (TimeBeforeNextFreeUsage < Type.TimeStayAfterUse))
            {
                StartTimeBetweenUse = startTime;
                SetWheelTimer();
            }
            if (RewardSelected != null)
            {
                RewardSelected();
            }
        }
        public void SetReward(int indexOfCellContainingReward)
        {
            IndexOfSelectedReward = indexOfCellContainingReward;
        }
        /// <summary>
        /// Skipped in friend mode and below the unlock level. In those cases nothing is blocked and
        /// no query is sent.
        /// </summary>
        private void AskForNewWheel()
        {
            if (!Toolbox.Instance.isFriendModeActive && Type.IsAvailable)
            {
                MakeBlock(true);
                AskForNewWheelServerQuery();
            }
        }
        public void NewWheelHasBeenComeServerAnswer(List<WheelOfFortuneCellItem_Proto> newCells)
        {
            // A null or empty answer keeps the old cells and counters, but still recomputes
            // availability, unblocks and raises WheelIsArrived.
            if ((newCells != null) && (newCells.Count > 0))
            {
                Cells = new List<WheelOfFortuneCellItem>();
                for (int i = 0; i < newCells.Count; i++)
                {
                    var cell = newCells[i];
                    Cells.Add(new WheelOfFortuneCellItem(cell));
                }
                // A freshly arrived wheel starts with no roll attempts used.
                CountOfRollAttemtsUsed = 0;
                // If the daily free spin was spent, the new wheel returns it as one extra free
                // spin and clears the flag, so one arrival adds at most one spin.
                if (EverydayFreeSpinSpent)
                {
                    CountOfFreeSpins++;
                    EverydayFreeSpinSpent = false;
                }
            }
            SetAvaliabilityOfWheel();
            MakeBlock(false);
            if (WheelIsArrived != null)
            {
                WheelIsArrived();
            }
        }
        public void BoostArrival()
        {
            // The crystal cost comes from CalculateBoostCost, applied to the time remaining at the
            // moment of the call.
            Requirement req = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeBeforeNextFreeUsage));
            // The lambda blocks the wheel and sends the boost query. BoostArrival itself is passed
            // as the last callback of Spend.
            Toolbox.Instance.RequirementsManager.Spend(req, null, () =>
            {
                MakeBlock(true);
                BoostArrivalServerQuery();
            }, BoostArrival);
        }
        public void BoostArrivalServerAnswer(int newStartTime)
        {
            // Captured before StartTimeBetweenUse changes, so the analytics event reports the time
            // that was skipped.
            var costTime = TimeBeforeNextFreeUsage;
            StartTimeBetweenUse = newStartTime;
            // Both listeners are removed first, because SetWheelTimer only replaces the leaving
            // timer when its new duration is positive. Otherwise an old leaving timer could still
            // fire.
            if (_timerBetweenFreeUsage != null)
            {
                TimerDispatcher.Instance.RemoveListener(_timerBetweenFreeUsage);
            }
            if (_timerBeforeFlyAway != null)
            {
                TimerDispatcher.Instance.RemoveListener(_timerBeforeFlyAway);
            }
            SetWheelTimer();
            MakeControllerUpdate();
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_WheelOfFortuneArrival, costTime, "Wheel of Fortune");
        }
        /// <summary>
        /// Only the boost-arrival ad placement is reported; any other placement is ignored.
        /// </summary>
        public void AdsWatchStarted(ADsManager.PlaceType place)
        {
            if (place == ADsManager.PlaceType.WheelOfFortuneBoostArrive)
            {
                AnalyticManager.SendEvent(AnalyticEventTable.ad_start,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.is_optional.ToString(), true),
				        new KeyValuePair<string, object>(AnalyticEventParamNames.ad_type.ToString(),IronSourceAdUnits.REWARDED_VIDEO.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), place.ToString()));
            }
        }
        /// <summary>
        /// Finishing a boost-arrival ad sends the ad boost request; other placements do nothing
        /// here.
        /// </summary>
        public void AdsWatchedEnded(ADsManager.PlaceType placeType)
        {
            if (placeType == ADsManager.PlaceType.WheelOfFortuneBoostArrive)
            {
                BoostArrivalWatchAds();
            }
        }
        private void BoostArrivalWatchAds()
        {
            MakeBlock(true);
            BoostArrivalWatchingAdsServerQuery();
        }
        public void BoostArrivalWatchAdsServerAnswer(int newStartTime)
        {
            var costTime = TimeBeforeNextFreeUsage;
            StartTimeBetweenUse = newStartTime;
            SetWheelTimer();
            MakeControllerUpdate();
            MakeBlock(false);
            // This one-entry array is used both as the task's resource summary and as the ad_end
            // reward.
            string[] summary_resources = { "+1 " + ADsManager.PlaceType.WheelOfFortuneBoostArrive.ToString() };
			AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.AdvertisimentVideoViewed.ToString()),
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), AnalyticEventSubtype.AdsRewardedWheelOfFortuneBoostArrive),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), summary_resources),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), 0));
            AnalyticManager.SendEvent(AnalyticEventTable.ad_end, 
				new KeyValuePair<string, object>(AnalyticEventParamNames.reward.ToString(), summary_resources),
                new KeyValuePair<string, object>(AnalyticEventParamNames.ad_type.ToString(),IronSourceAdUnits.REWARDED_VIDEO.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), ADsManager.PlaceType.WheelOfFortuneBoostArrive.ToString()));
        }
        #endregion Misc

        #region Network
        /// <summary>
        /// Each query sends a WheelOfFortuneMessage_Proto on the WHEEL_OF_FORTUNE module with only
        /// Function set.
        /// </summary>
        private void AskForRewardServerQuery()
        {
            WheelOfFortuneMessage_Proto message = new WheelOfFortuneMessage_Proto();
            message.Function = WheelOfFortuneFunction.WHEEL_OF_FORTUNE_SPIN_THE_WHEEL;
            UnityEngine.Debug.Log("Start send message SPIN WHEEL");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.WHEEL_OF_FORTUNE, message);
        }
        private void AskForNewWheelServerQuery()
        {
            WheelOfFortuneMessage_Proto message = new WheelOfFortuneMessage_Proto();
            message.Function = WheelOfFortuneFunction.WHEEL_OF_FORTUNE_ARRIVAL;
            UnityEngine.Debug.Log("Start send message ASK FOR NEW WHEEL");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.WHEEL_OF_FORTUNE, message);
        }
        private void BoostArrivalServerQuery()
        {
            WheelOfFortuneMessage_Proto message = new WheelOfFortuneMessage_Proto();
            message.Function = WheelOfFortuneFunction.WHEEL_OF_FORTUNE_BOOST_ARRIVAL;
            UnityEngine.Debug.Log("Start send message BOOST ARRIVAL WHEEL OF FORTUNE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.WHEEL_OF_FORTUNE, message);
        }
        private void BoostArrivalWatchingAdsServerQuery()
        {
            WheelOfFortuneMessage_Proto message = new WheelOfFortuneMessage_Proto();
            message.Function = WheelOfFortuneFunction.WHEEL_OF_FORTUNE_WATCH_ADS_ARRIVAL;
            UnityEngine.Debug.Log("Start send message BOOST ARRIVAL WHEEL OF FORTUNE AFTER WATCHING ADS");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.WHEEL_OF_FORTUNE, message);
        }

        #endregion Network

        #region UI
        /// <summary>
        /// Only raises ForceOpeningDialog; subscribers decide how the dialog is shown.
        /// </summary>
        public void OpenDialog()
        {
            if (ForceOpeningDialog != null)
            {
                ForceOpeningDialog();
            }
        }
        #endregion UI

        #region Makers
        public void MakeControllerUpdate()
        {
            if (UpdateSceneController != null)
            {
                UpdateSceneController();
            }
        }
        /// <summary>
        /// The state is stored before Block is raised, so subscribers that read IsBlocked see the
        /// new value.
        /// </summary>
        public void MakeBlock(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;
            if (Block != null)
            {
                Block(shouldBeBlocked);
            }
        }
        #endregion Makers
    }
}
