/*
 * Tracks one plant on the farm through its life stages, each stage taken from the plant type's
 * list of gatherables. A stage starts with all its fruits uncollected and a growth start time.
 * Timers raise SubstateChanged at the half-way and ripe points, and collecting the last fruit
 * starts the next stage. Once the stage index passes the end of the list the plant is dead; it can
 * then be cut, or restored by friends, which restarts it at stage 0. Player actions send a server
 * query, usually after blocking the controller, and the matching ServerAnswer method updates
 * state, unblocks and raises events.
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
    /// Дерево или куст на поле. Проходит стадии жизни PlantType.GatherableTypesPerFruit:
    /// в каждой стадии созревают плоды, когда все собраны - следующая стадия; после последней дерево засыхает.
    /// Засохшее дерево вырубают или зовут друзей восстановить его.
    /// </summary>
    public class PlantItem : Item, Assets.Arch.Interop.ICalculate
    {
        /// <summary>
        /// A fruit is identified only by its Number, which the server also uses in collect queries.
        /// </summary>
        public class Fruit
        {
            // номер плода, начиная с 1
            public int Number;

            public Fruit(int number)
            {
                Number = number;
            }
        }

        #region Events

        // сменилась подстадия роста (0 - только начал, 1 - растет, 2 - созрел)
        public event Action SubstateChanged;

        // сменилась стадия жизни дерева
        public event Action StateChanged;

        // сообщить дереву, что осуществляется сбор
        public event Action<bool, Action<Collider2D>> AddColliderListener;

        /// <summary>
        /// Raised with the touched collider once CollectFruit decides the fruit may be picked.
        /// </summary>
        public event Action<Collider2D> CollectCurrentFruit;

        public event Action ToldThanksYouToFriend;

        public event Action Cut;

        public event Action<bool> BlockController;

        /// <summary>
        /// Carries the bought plant and its shop cost, or a null cost when no shop type matches.
        /// </summary>
        public static event Action<Item, Requirement> OnItemWasBoughtDetailed;

        public static event Action<List<Requirement>> OnSomethingWasCollected;

        public static event Action<PlantItem> OnFriendTreeWasRestored;

        #endregion

        public int Id { get; set; }

        public PlantType PlantType { get; private set; }

        public Vector3 Position { get; set; }

        public bool Rotated { get; set; }

        public int StartTime { get; set; }

        public int CurrentState { get; private set; }

        public List<Fruit> NotCollectedFruitNumbers { get; private set; }

        // друзья позваны на помощь: дерево ждет восстановления (и благодарности после него)
        public bool CalledForHelp { get; private set; }

        public FriendableItem PlayerWhoRestoredPlant { get; private set; }

        public bool WasRestoringConfirmed { get; private set; }

        public Arch.Interop.Timers.TimerListener CurrentTimer { get; private set; }

        private string _helper;

        public PlantItem(PlantItem_Proto plantItem)
        {
            if (plantItem == null) plantItem = new PlantItem_Proto();

            Id = plantItem.Id;
            PlantType = Toolbox.Instance.AdminData.PlantTypes.Rows[plantItem.Type];
            Position = new Vector3(plantItem.Position);
            Rotated = plantItem.Rotated;
            CurrentState = plantItem.State;
            StartTime = plantItem.StartTimeForGrowth;
            CalledForHelp = plantItem.AvailableForRestore;
            _helper = plantItem.Helper;
            // No recorded helper means no restore is waiting for thanks.
            WasRestoringConfirmed = string.IsNullOrEmpty(_helper);

            NotCollectedFruitNumbers = new List<Fruit>();
            for (int i = 0; i < plantItem.NotCollectedFruits.Count; i++)
            {
                NotCollectedFruitNumbers.Add(new Fruit(plantItem.NotCollectedFruits[i]));
            }
        }

        public TreeBushController GetController()
        {
            return new TreeBushController(this, Toolbox.Instance.SceneController);
        }

        #region State

        public bool IsTreeDead
        {
            // E.g. with three gatherables, states 0 to 2 produce fruit and state 3 or higher is
            // dead.
            get { return CurrentState >= PlantType.GatherableTypesPerFruit.Count; }
        }

        public bool IsInProducingHarvestState
        {
            get { return !IsTreeDead; }
        }

        public GatherableType CurrentGatherable
        {
            get { return IsTreeDead ? null : PlantType.GatherableTypesPerFruit[CurrentState]; }
        }

        public int TimeToFinish
        {
            get
            {
                // -1 means there is no growth timer: the plant is dead or the start time is
                // negative.
                if (CurrentGatherable == null || StartTime < 0) return -1;

                return TimeUtils.CalculateTimeToFinish(StartTime, CurrentGatherable.ProducingTime);
            }
        }

        public int GrowingSubstate
        {
            get
            {
                var substate = 0;
                var timeToFinish = TimeToFinish;
                if (timeToFinish >= 0)
                {
                    // More than half the producing time left gives substate 0, at most half gives
                    // 1, and none left gives 2; e.g. with producing 100, 60 left gives 0 and 50
                    // left gives 1.
                    substate = (timeToFinish > CurrentGatherable.ProducingTime / 2) ? 0 : 1;
                    if (timeToFinish == 0)
                    {
                        substate = 2;
                    }
                }

                return substate;
            }
        }

        public bool IsReadyForCollecting
        {
            get { return IsInProducingHarvestState && GrowingSubstate == 2; }
        }

        public bool CanBeCalledForHelp
        {
            // Calls for help are limited by a player-wide count, not a per-plant one.
            get { return !CalledForHelp && Toolbox.Instance.PlayerObserverData.PlayerData.CountOfCallHelpForRestorePlant > 0; }
        }

        #endregion

        #region Timers

        public void CalculateData()
        {
            LoadPlayerWhoRestoredPlant();
            // Starts loading the helper's profile and sets the growth timer for a plant built from
            // saved data.
            CalculateProducingTimer();
        }

        public void CalculateProducingTimer()
        {
            // Any previous timer is removed first, so a recalculation never leaves two pending.
            if (CurrentTimer != null)
            {
                Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(CurrentTimer);
                CurrentTimer = null;
            }

            var time = TimeToFinish;
            if (time < 0) return;

            int timer = 0;
            switch (GrowingSubstate)
            {
                case 0:
                    // In substate 0 the timer fires at the half-way point; e.g. producing 100 with
                    // 80 left waits 30, then ChangeVisualState reschedules for the remaining 50.
                    timer = time - CurrentGatherable.ProducingTime / 2;
                    break;
                case 1:
                    timer = time;
                    break;
                case 2:
                    // A ripe plant sets no timer and registers its position with OSPSystem;
                    // CollectServerAnswer removes it after the last fruit.
                    Toolbox.Instance.OSPSystem.AddPosition(Position);
                    break;
            }

            if (timer > 0)
            {
                CurrentTimer = Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(timer, ChangeVisualState);
            }
        }

        private void ChangeVisualState()
        {
            CurrentTimer = null;
            if (SubstateChanged != null)
            {
                SubstateChanged();
            }
            // Rescheduling here chains the timers from substate 0 to 1 to 2.
            CalculateProducingTimer();
        }

        // новая стадия жизни: все плоды на месте, рост начинается с startTime
        private void StartState(int state, int startTime)
        {
            CurrentState = state;
            StartTime = startTime;

            // Fruits are numbered from 1 up to the new gatherable's count; a dead stage leaves the
            // list empty.
            NotCollectedFruitNumbers.Clear();
            if (CurrentGatherable != null)
            {
                for (int i = 1; i <= CurrentGatherable.FruitsCount; i++)
                {
                    NotCollectedFruitNumbers.Add(new Fruit(i));
                }
            }

            // Runs before StateChanged, so the timer for the new stage already exists when views
            // react.
            CalculateProducingTimer();

            if (StateChanged != null)
            {
                StateChanged();
            }
        }

        #endregion

        #region Collect

        public void PrepareToCollecting(bool canBeCollected)
        {
            if (AddColliderListener != null)
            {
                // Hands CollectFruit to the view as the callback for the colliders it reports.
                AddColliderListener(canBeCollected, CollectFruit);
            }
        }

        private void CollectFruit(Collider2D fruit)
        {
            // A fruit is passed on only when the plant is ripe and the storage can take the
            // stage's resources.
            if (IsReadyForCollecting && CurrentGatherable != null &&
                Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(CurrentGatherable.ProducingResources, false))
            {
                if (CollectCurrentFruit != null)
                {
                    CollectCurrentFruit(fruit);
                }
            }
        }

        // fruitNumber - индекс плода в текущей подстадии
        public void Collect(int fruitNumber)
        {
            // Server fruit numbers start at 1, so the index is shifted by one; e.g. index 0 is
            // sent as fruit 1.
            CollectServerQuery(fruitNumber + 1);
        }

        public void CollectServerAnswer(int fruit, int time)
        {
            // The gatherable is saved before any state change, since StartState below moves
            // CurrentGatherable to the next stage.
            GatherableType collected = CurrentGatherable;
            NotCollectedFruitNumbers.RemoveAll(e => e.Number == fruit);

            if (collected != null && OnSomethingWasCollected != null)
            {
                OnSomethingWasCollected(collected.ProducingResources);
            }

            // With the last fruit taken, the ripe marker is removed and the next stage starts at
            // the server time.
            if (NotCollectedFruitNumbers.Count == 0)
            {
                Toolbox.Instance.OSPSystem.RemovePosition(Position);
                StartState(CurrentState + 1, time);
            }
            else if (SubstateChanged != null)
            {
                SubstateChanged();
            }
        }

        #endregion

        #region Boost

        public void BoostProduction(Action callbackIfSuccess = null)
        {
            // localAction sends the query, blocks the controller and runs callbackIfSuccess. The
            // caller's callback therefore runs only when Spend invokes it or the boost needs no
            // spend.
            Action localAction = () =>
            {
                BoostServerQuery();
                MakeBlockPlaceableController(true);

                if (callbackIfSuccess != null)
                {
                    callbackIfSuccess();
                }
            };

            int cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish);
            // During a tutorial stage, or when the boost is free, no crystals are spent.
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && cost > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, cost), null, localAction, null);
            }
            else
            {
                localAction.Invoke();
            }
        }

        public void BoostServerAnswer(int time)
        {
            if (CurrentGatherable != null)
            {
                // The time left is read before StartTime moves, so the analytic reports the time
                // skipped.
                int timeBeforeAccelerate = TimeToFinish;
                // The start is set one producing time before the server time; e.g. time 1000 with
                // producing 300 gives 700.
                StartTime = time - CurrentGatherable.ProducingTime;
                CalculateProducingTimer();

                if (SubstateChanged != null)
                {
                    SubstateChanged();
                }

                AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_Plant, timeBeforeAccelerate, "Plant");
            }

            // Unblocks even when the plant has no gatherable.
            MakeBlockPlaceableController(false);
        }

        #endregion

        #region Dead tree: cut, call help, restore

        public void CutTree()
        {
            // Only a dead plant can be cut; the controller blocks and the query goes out from
            // Spend's callback.
            if (!IsTreeDead) return;

            Toolbox.Instance.RequirementsManager.Spend(PlantType.ResourcesNeededForCutting, null, () =>
            {
                MakeBlockPlaceableController(true);
                CutServerQuery();
            }, CutTree);
        }

        public void CutServerAnswer()
        {
            // Cancels any pending timer, drops the plant from the shared plant table, then raises
            // Cut for views.
            if (CurrentTimer != null)
            {
                Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(CurrentTimer);
            }

            Toolbox.Instance.DynamicData.PlantItems.Rows.Remove(Id);

            if (Cut != null)
            {
                Cut();
            }
        }

        public void CallForHelp()
        {
            // Needs a dead plant, no earlier call, and calls left; the server answer marks the
            // plant and uses up one call.
            if (IsTreeDead && CanBeCalledForHelp)
            {
                CallHelpServerQuery();
            }
        }

        public void CallHelpServerAnswer()
        {
            // CalledForHelp being true lets a visiting friend restore the plant.
            CalledForHelp = true;
            // One call for help is used up here, on the server's answer, not when the query is
            // sent.
            Toolbox.Instance.PlayerObserverData.PlayerData.CountOfCallHelpForRestorePlant--;

            if (StateChanged != null)
            {
                StateChanged();
            }
        }

        // восстановление дерева друга (режим посещения)
        public void RestoreFriendTree()
        {
            // A friend may restore only a dead plant whose owner called for help and that has no
            // helper yet; bot visits use their own query.
            if (IsTreeDead && CalledForHelp && string.IsNullOrEmpty(_helper))
            {
                MakeBlockPlaceableController(true);
                if (Toolbox.Instance.isBotFriendModeActive)
                {
                    RestoreBotTreeServerQuery();
                }
                else
                {
                    RestoreFriendTreeServerQuery();
                }
            }
        }

        public void RestoreFriendTreeServerAnswer(int time)
        {
            // The local player becomes the helper and the plant restarts at stage 0.
            // WasRestoringConfirmed being false marks thanks as pending.
            _helper = Toolbox.Instance.PlayerObserverData.PlayerData.Id;
            WasRestoringConfirmed = false;
            StartState(0, time);

            // The restoring player receives the type's restore rewards.
            Toolbox.Instance.RequirementsManager.Add(PlantType.RewardsForRestoring);
            MakeBlockPlaceableController(false);

            if (OnFriendTreeWasRestored != null)
            {
                OnFriendTreeWasRestored(this);
            }
        }

        public void RestoreBotTreeServerAnswer(int time)
        {
            // A bot's plant is answered the same way as a friend's.
            RestoreFriendTreeServerAnswer(time);
        }

        // дерево хозяина восстановил друг
        public void HasBeenRestoredServerAnswer(string friend, int time)
        {
            _helper = friend;
            WasRestoringConfirmed = false;
            // On the owner's side, the friend is recorded among recent helpers and their profile
            // is loaded before the plant restarts.
            Toolbox.Instance.FriendsManager.AddToRecentHelpers(friend, time, FriendHelpType.FRIEND_HELP_RESTORE_PLANT);
            LoadPlayerWhoRestoredPlant();
            StartState(0, time);
        }

        public void SayThanksToFriends()
        {
            // Thanks are sent only while a restore is waiting for them; the answer resets the help
            // flags and the helper.
            if (!WasRestoringConfirmed)
            {
                SayThanksToFriendServerQuery();
            }
        }

        public void SayThanksToFriendServerAnswer()
        {
            WasRestoringConfirmed = true;
            // Resetting CalledForHelp lets the owner call for help again the next time the plant
            // dies.
            CalledForHelp = false;
            _helper = "";

            if (ToldThanksYouToFriend != null)
            {
                ToldThanksYouToFriend();
            }

            // Cleared after ToldThanksYouToFriend, so handlers can still read who helped.
            PlayerWhoRestoredPlant = null;
        }

        private void LoadPlayerWhoRestoredPlant()
        {
            // Skipped when there is no helper and while friend mode is active.
            if (string.IsNullOrEmpty(_helper) || Toolbox.Instance.isFriendModeActive) return;

            UserId_Proto helperId = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = _helper };
            Toolbox.Instance.UserDataManager.GetUsersData(new List<UserId_Proto> { helperId }, (friendableItems) =>
            {
                if (friendableItems != null && friendableItems.Count > 0)
                {
                    // Only the first returned profile is used; StateChanged lets views show the
                    // helper once it has loaded.
                    PlayerWhoRestoredPlant = new FriendableItem(friendableItems[0]);
                    if (StateChanged != null)
                    {
                        StateChanged();
                    }
                }
            });
        }

        #endregion

        #region Buy and move

        public void BuyNewItemServerAnswer(int newIdFromServer, int time)
        {
            // The plant was stored under its temporary id; here it is re-keyed to the server id
            // and removed from the buying queue.
            int prevId = Id;
            Id = newIdFromServer;

            Toolbox.Instance.DynamicData.PlantItems.Rows.Remove(prevId);
            // Added after the old key is removed, so even an unchanged id does not collide.
            Toolbox.Instance.DynamicData.PlantItems.Rows.Add(Id, this);
            Toolbox.Instance.DynamicData.BuyingQueue.Remove(prevId);

            // A bought plant starts at stage 0 from the server time.
            StartState(0, time);
            MakeBlockPlaceableController(false);

            if (OnItemWasBoughtDetailed != null)
            {
                var shopType = ShopController.GetShopTypeByArchType(PlantType);
                OnItemWasBoughtDetailed(this, shopType != null ? shopType.Cost : null);
            }
        }

        public void FinishMovingServerAnswer()
        {
            MakeBlockPlaceableController(false);
        }

        /// <summary>
        /// Only raises BlockController; no IsBlocked flag is kept for plants.
        /// </summary>
        public void MakeBlockPlaceableController(bool shouldBeBlocked)
        {
            if (BlockController != null)
            {
                BlockController(shouldBeBlocked);
            }
        }

        #endregion

        #region Query functions

        private void CollectServerQuery(int fruit)
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_COLLECT;
            messageToSend.Id = Id;
            messageToSend.Fruit = fruit;

            Debug.Log("Start send message PLANT COLLECT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        private void BoostServerQuery()
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_ACCELERATE;
            messageToSend.Id = Id;

            Debug.Log("Start send message PLANT ACCELERATE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        private void CutServerQuery()
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_CUT;
            messageToSend.Id = Id;

            Debug.Log("Start send message PLANT CUT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        private void CallHelpServerQuery()
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_CALL_HELP;
            messageToSend.Id = Id;

            Debug.Log("Start send message PLANT CALL HELP");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        private void RestoreFriendTreeServerQuery()
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_FRIEND_RESTORE;
            messageToSend.Id = Id;
            // Friend is the local player's id, the one doing the restore.
            messageToSend.Friend = Toolbox.Instance.DynamicData.PlayerData.Id;

            Debug.Log("Start send message PLANT FRIEND RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        private void RestoreBotTreeServerQuery()
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_RESTORE_PLANT_OF_BOT;
            messageToSend.Id = Id;
            messageToSend.Friend = Toolbox.Instance.DynamicData.PlayerData.Id;

            Debug.Log("Start send message PLANT RESTORE PLANT OF BOT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        private void SayThanksToFriendServerQuery()
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_THANK_FRIEND;
            messageToSend.Id = Id;
            // Sends the stored helper, which the answer clears afterwards.
            messageToSend.Friend = _helper;

            Debug.Log("Start send message PLANT THANK FRIEND");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        public void FinishMovingServerQuery(Vector3 position, bool rotated)
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_MOVE;
            messageToSend.Id = Id;
            // Position and rotation are sent but not stored here; the answer only unblocks.
            messageToSend.Position = position.ToProto();
            messageToSend.Rotated = rotated;

            Debug.Log("Start send message PLANT MOVE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        public void BuyingServerQuery(Vector3 position, bool rotated)
        {
            PlantMessage_Proto messageToSend = new PlantMessage_Proto();
            messageToSend.Function = PlantFunction.PLANT_BUY;
            messageToSend.Id = Id;
            // The local id is sent as both Id and TempId; the answer re-keys the plant to the
            // server's id.
            messageToSend.TempId = Id;
            messageToSend.Type = PlantType.Id;
            messageToSend.Position = position.ToProto();
            messageToSend.Rotated = rotated;

            Debug.Log("Start send message PLANT BUY");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.PLANT, messageToSend);
        }

        #endregion
    }
}
