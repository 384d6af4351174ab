/*
 * Client model of a plantation that moves through restore, plant, grow and collect states. Each
 * player action checks the state and IsBlocked, spends the needed resources through
 * RequirementsManager, then blocks the item and sends a PLANTATION RPC. The matching ServerAnswer
 * method stores the server time, unblocks the item and calls ChangeState. ChangeState reruns
 * CalculateData, which keeps at most one TimerDispatcher listener for the time left in RESTORING
 * or PRODUCING. Instance events update this plantation's views, while static events report to
 * listeners for all plantations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Common;
using Assets.Arch.Mvc;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Чайная плантация: DESTROYED -> (восстановление) RESTORING -> NEED_TO_BE_PLANTED -> (посадка) PRODUCING -> сбор групп кустов -> NEED_TO_BE_PLANTED
    /// </summary>
    public class PlantationItem : Item
    {
        #region Events

        /// <summary>
        /// Raised when a restore or growth timer elapses, before the state is refreshed.
        /// </summary>
        public event Action FinishTimer;

        // номер группы кустов (с 0), с которой собран урожай
        public event Action<int> CollectFromPlantation;

        /// <summary>
        /// Raised after every ChangeState call, including calls that re-enter the current state.
        /// </summary>
        public event Action StateChanged;

        public event Action<bool> Block;

        public event Action<List<Requirement>> GiveReward;

        /// <summary>
        /// Static, so one subscription hears every plantation.
        /// </summary>
        public static event Action<PlantationItem> OnPlantationWasCharged;

        public static event Action<List<Requirement>> OnPlantationCollected;

        public static event Action<PlantationItem> OnPlantationRestored;

        #endregion

        public int Id { get; set; }

        public PlantationType PlantationType { get; private set; }

        public Vector3 Position { get; set; }

        public StructureState CurrentState { get; private set; }

        /// <summary>
        /// A negative value means no restore is running; TimeToFinishRestoring then returns 0.
        /// </summary>
        public int StartTimeForRestore { get; private set; }

        public int StartTimeForGrowth { get; private set; }

        // номера (с 1) групп кустов, с которых еще не собран урожай
        public List<int> CronesLeft { get; private set; }

        /// <summary>
        /// Set true when a request is sent and cleared by its server answer. While it is true,
        /// every player action method returns at once, so at most one request per plantation is in
        /// flight.
        /// </summary>
        public bool IsBlocked { get; private set; }

        private Arch.Interop.Timers.TimerListener _timer;

        /// <summary>
        /// The type lookup throws if the id is missing from PlantationTypes. NotCollectedFruits is
        /// copied into a new list. CalculateData restarts the timer for the loaded state.
        /// </summary>
        public PlantationItem(PlantationItem_Proto plantationItem)
        {
            Id = plantationItem.Id;
            PlantationType = Toolbox.Instance.AdminData.PlantationTypes.Rows[plantationItem.Type];
            Position = new Vector3(plantationItem.Position);
            CurrentState = plantationItem.State;
            StartTimeForRestore = plantationItem.StartTimeForRestore;
            StartTimeForGrowth = plantationItem.StartTimeForGrowth;
            CronesLeft = new List<int>(plantationItem.NotCollectedFruits);

            CalculateData();
        }

        /// <summary>
        /// Creates a new controller on each call.
        /// </summary>
        public PlantationController GetController()
        {
            return new PlantationController(this, Toolbox.Instance.SceneController);
        }

        public int TimeToFinishRestoring
        {
            get
            {
                if (StartTimeForRestore < 0) return 0;
                return TimeUtils.CalculateTimeToFinish(StartTimeForRestore, PlantationType.RecoveryTime);
            }
        }

        public int TimeToFinishGrowing
        {
            get
            {
                if (StartTimeForGrowth < 0) return 0;
                return TimeUtils.CalculateTimeToFinish(StartTimeForGrowth, PlantationType.ProducingGatherable.ProducingTime);
            }
        }

        public bool IsAvaliableOnThisLevel
        {
            // Inclusive: with LevelAvaliable 5, a player at level 5 qualifies.
            get { return PlantationType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level; }
        }

        #region Timer

        /// <summary>
        /// Removes any previous listener first, so repeated calls never stack timers. Only
        /// RESTORING and PRODUCING with time remaining get a new one.
        /// </summary>
        public void CalculateData()
        {
            if (_timer != null)
            {
                Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(_timer);
                _timer = null;
            }

            int time = 0;
            if (CurrentState == StructureState.RESTORING)
            {
                time = TimeToFinishRestoring;
            }
            else if (CurrentState == StructureState.PRODUCING)
            {
                time = TimeToFinishGrowing;
            }

            // When the time has already run out, no listener is added and TimerFinished will not
            // fire for this state.
            if (time > 0)
            {
                _timer = Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(time, TimerFinished);
            }
        }

        private void TimerFinished()
        {
            // The dispatcher has already fired this listener, so the reference is dropped instead
            // of removed.
            _timer = null;
            Toolbox.Instance.OSPSystem.AddPosition(Position);

            if (FinishTimer != null)
            {
                FinishTimer();
            }
            // Re-entering the same state raises StateChanged and makes CalculateData check the
            // remaining time again.
            ChangeState(CurrentState);
        }

        private void ChangeState(StructureState newState)
        {
            CurrentState = newState;
            CalculateData();

            if (StateChanged != null)
            {
                StateChanged();
            }
        }

        private void MakeBlock(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;
            if (Block != null)
            {
                Block(shouldBeBlocked);
            }
        }

        #endregion

        #region Restore

        public void StartRestoring()
        {
            if (CurrentState != StructureState.DESTROYED || IsBlocked) return;

            // On a successful spend the item is blocked and the request is sent. StartRestoring
            // itself is passed as the last callback, so a repeat call goes through the same state
            // and block checks again.
            Toolbox.Instance.RequirementsManager.Spend(PlantationType.TollForRestore, null, () =>
            {
                MakeBlock(true);
                SendQuery(PlantationFunction.PLANTATION_START_RESTORE);
            }, StartRestoring);
        }

        public void StartRestoringServerAnswer(int time)
        {
            StartTimeForRestore = time;
            MakeBlock(false);
            ChangeState(StructureState.RESTORING);
        }

        public void BoostRestoring()
        {
            if (CurrentState != StructureState.RESTORING || IsBlocked) return;

            int timeToFinish = TimeToFinishRestoring;
            Action localAction = () =>
            {
                MakeBlock(true);
                SendQuery(PlantationFunction.PLANTATION_ACCELERATE_RESTORE);
            };

            // The cost comes from the seconds left. During a tutorial stage, or when the cost is
            // 0, the payment is skipped and the request goes straight out.
            int cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(timeToFinish);
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && cost > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, cost), null, localAction, null);
            }
            else
            {
                localAction.Invoke();
            }
        }

        public void BoostRestoringServerAnswer(int time)
        {
            // Read before the start time moves, so analytics gets the seconds that were skipped.
            int timeBeforeAccelerate = TimeToFinishRestoring;
            // Moves the start back one full RecoveryTime from the server time. For example,
            // RecoveryTime 3600 and time 10000 give start 6400, which ends at 10000.
            StartTimeForRestore = time - PlantationType.RecoveryTime;
            MakeBlock(false);

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_PlantationRestoring, timeBeforeAccelerate, "Plantation");

            Toolbox.Instance.OSPSystem.AddPosition(Position);
            // Re-entering RESTORING recomputes the timer from the shifted start time.
            ChangeState(CurrentState);
        }

        // восстановление закончено: награду роняет PlantationController, сервер подтверждает
        public override void Restore()
        {
            // Requires the restore timer to have run out. base.Restore runs right after the
            // request is sent, without waiting for the answer.
            if (CurrentState != StructureState.RESTORING || TimeToFinishRestoring > 0 || IsBlocked) return;

            MakeBlock(true);
            SendQuery(PlantationFunction.PLANTATION_FINISH_RESTORE);
            base.Restore();
        }

        public void FinishRestoringServerAnswer()
        {
            // -1 marks that no restore is running, so TimeToFinishRestoring reads 0 from now on.
            StartTimeForRestore = -1;
            MakeBlock(false);
            ChangeState(StructureState.NEED_TO_BE_PLANTED);

            if (OnPlantationRestored != null)
            {
                OnPlantationRestored(this);
            }
        }

        #endregion

        #region Plant and grow

        public void Plant()
        {
            if (CurrentState != StructureState.NEED_TO_BE_PLANTED || IsBlocked) return;

            // Same pattern as StartRestoring: spends ResourcesForPlanting, and Plant is passed as
            // its own retry callback.
            Toolbox.Instance.RequirementsManager.Spend(PlantationType.ResourcesForPlanting, null, () =>
            {
                MakeBlock(true);
                SendQuery(PlantationFunction.PLANTATION_PLANT);
            }, Plant);
        }

        public void PlantServerAnswer(int time)
        {
            StartTimeForGrowth = time;
            // Refills the pending group numbers from 1 to FruitsCount; a FruitsCount of 3 gives
            // [1, 2, 3].
            CronesLeft.Clear();
            for (int i = 1; i <= PlantationType.ProducingGatherable.FruitsCount; i++)
            {
                CronesLeft.Add(i);
            }

            MakeBlock(false);
            ChangeState(StructureState.PRODUCING);

            if (OnPlantationWasCharged != null)
            {
                OnPlantationWasCharged(this);
            }
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenPlantationPlant);
        }

        public void BoostGrowing()
        {
            if (CurrentState != StructureState.PRODUCING || IsBlocked) return;

            int timeToFinish = TimeToFinishGrowing;
            Action localAction = () =>
            {
                MakeBlock(true);
                SendQuery(PlantationFunction.PLANTATION_ACCELERATE_PRODUCE);
            };

            // Same payment rule as BoostRestoring, priced from the growth time left.
            int cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(timeToFinish);
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && cost > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, cost), null, localAction, null);
            }
            else
            {
                localAction.Invoke();
            }
        }

        public void BoostGrowingServerAnswer(int time)
        {
            int timeBeforeAccelerate = TimeToFinishGrowing;
            // Same shift as in BoostRestoringServerAnswer, using ProducingTime; the growth then
            // counts as ready at the server time.
            StartTimeForGrowth = time - PlantationType.ProducingGatherable.ProducingTime;
            MakeBlock(false);

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_PlantationProducing, timeBeforeAccelerate, "Plantation");

            Toolbox.Instance.OSPSystem.AddPosition(Position);
            ChangeState(CurrentState);
        }

        #endregion

        #region Collect

        // croneNumber - номер группы кустов, с 1
        public void Collect(int croneNumber)
        {
            // Collection needs finished growth, no pending request, and a group number that is
            // still uncollected.
            if (CurrentState != StructureState.PRODUCING || TimeToFinishGrowing > 0 || IsBlocked || !CronesLeft.Contains(croneNumber)) return;

            // If the produce does not fit in storage, nothing is sent and the item stays
            // unblocked.
            if (Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(PlantationType.ProducingGatherable.ProducingResources, false))
            {
                MakeBlock(true);

                // Built here rather than with SendQuery, because this message also carries the
                // group number in Fruit.
                PlantationMessage_Proto messageToSend = new PlantationMessage_Proto();
                messageToSend.Function = PlantationFunction.PLANTATION_COLLECT;
                messageToSend.Id = Id;
                messageToSend.Fruit = croneNumber;

                Debug.Log("Start send message PLANTATION COLLECT");
                RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANTATION, messageToSend);
            }
        }

        public void CollectServerAnswer(int fruit)
        {
            // List.Remove ignores a number that is not present.
            CronesLeft.Remove(fruit);
            MakeBlock(false);

            if (CollectFromPlantation != null)
            {
                // The view event uses zero-based indexes, so group 2 is reported as 1.
                CollectFromPlantation(fruit - 1);
            }

            if (OnPlantationCollected != null)
            {
                OnPlantationCollected(PlantationType.ProducingGatherable.ProducingResources);
            }
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenPlantationCollect);

            // After the last group is collected, the growth start is cleared, the position is
            // removed from OSPSystem, and the plantation goes back to NEED_TO_BE_PLANTED.
            if (CronesLeft.Count == 0)
            {
                StartTimeForGrowth = -1;
                Toolbox.Instance.OSPSystem.RemovePosition(Position);
                ChangeState(StructureState.NEED_TO_BE_PLANTED);
            }
        }

        #endregion

        /// <summary>
        /// Sends a message holding only the function and this plantation's id.
        /// </summary>
        private void SendQuery(PlantationFunction function)
        {
            PlantationMessage_Proto messageToSend = new PlantationMessage_Proto();
            messageToSend.Function = function;
            messageToSend.Id = Id;

            Debug.Log("Start send message PLANTATION " + function);
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANTATION, messageToSend);
        }
    }
}
