/*
 * Client-side model of a stall building: its restoration and the merchant order it shows, with the
 * order's slots, arrival time and departure time. Public action methods set the stall blocked
 * through MakeBlock(true) and send a STALL RPC. The matching ServerAnswer methods apply the reply,
 * unblock, and raise Update. ReplaceOrderAndUpdateTimers is the hub for orders: it cancels pending
 * timers, installs an order, and compares the order's times with now. From that it schedules the
 * next arrival or departure, re-entering itself or fetching a new order. Views react only through
 * the events, including the ship animation events, whose callbacks run only if a handler invokes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.Arch.Mvc;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class StallItem : Item
    {
        /// <summary>
        /// Timer that fires when restoration should finish; CalculateRestoringTimer replaces it,
        /// and it is removed on boost and on completion.
        /// </summary>
        private TimerListener _currentBuildingTimer;
        /// <summary>
        /// Pending arrival timer; at most one is kept, and it is cleared on every call to
        /// ReplaceOrderAndUpdateTimers so a replaced order never fires its old callback.
        /// </summary>
        private TimerListener _orderArrivalTimer;
        /// <summary>
        /// Pending departure timer, kept and cleared the same way as the arrival timer.
        /// </summary>
        private TimerListener _orderDepartureTimer;


        /// <summary>
        /// Rebuilds the stall from saved data, taking StallType from global admin data rather than
        /// from the proto. No handler can be subscribed yet, so events raised while the saved order
        /// is installed reach nobody; views must read the state after subscribing.
        /// </summary>
        public StallItem(StallItem_Proto proto)
        {
            StartTimeForRestore = proto.StartTimeForRestore;
            StallType = Toolbox.Instance.AdminData.StallType;
            if (proto.Order != null)
                ReplaceOrderAndUpdateTimers(new StallOrder(proto.Order));
            State = proto.State;
        }

        /// <summary>
        /// Raised through MakeUpdate after almost every state change so views can redraw.
        /// </summary>
        public event Action Update;

        /// <summary>
        /// Raised together with BlockDialogController by MakeBlock, carrying the new blocked flag.
        /// </summary>
        public event Action<bool> BlockPlaceableController;

        public event Action<bool> BlockDialogController;

        public event Action CloseMainDialog;
        /// <summary>
        /// The int is the animation length in seconds; the Action is what to run when the animation
        /// ends, and it only runs if a handler calls it.
        /// </summary>
        public event Action<int, Action> OnShipAboutToArrive;
        public event Action<int, Action> OnShipAboutToDeparture;
        public event Action<bool> OnMakeShipGOActive;
        public event Action OnMakeShipLanded;
        public event Action<bool> OnShowCharacterFieldController;
        /// <summary>
        /// Mirrors the last value passed to MakeBlock; true while a request is waiting for its
        /// answer.
        /// </summary>
        public bool IsBlocked { get; private set; }

        public static int OtterTypeId = 21;

        public StallType StallType { get; private set; }

        public int StartTimeForRestore { get; private set; }

        public StallOrder Order { get; private set; }

        public StructureState State { get; private set; }

        /// <summary>
        /// True when the player's level has reached the stall's unlock level, e.g. unlock level 5
        /// and player level 5 gives true.
        /// </summary>
        public bool IsAvaliableOnThisLevel
        {
            get { return StallType.LevelForAvailable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level; }
        }

        public int TimeToFinishRestore
        {
            get
            {
                // Returns -1 once the state lies past RESTORING in enum order;
                // CalculateRestoringTimer takes a negative value to mean no timer is needed.
                if (State > StructureState.RESTORING)
                    return -1;
                else
                    return
                        TimeUtils.CalculateTimeToFinish(StartTimeForRestore,
                            StallType.TimeForRestore);
            }
        }

        #region Serialize/Desiarialize

        public override Assets.Common.Vector3 TryGetPosition()
        {
            // Fills StallType from admin data when it is still unset, so the position always comes
            // from the shared stall type.
            if (StallType == null)
                StallType = Toolbox.Instance.AdminData.StallType;
            return StallType.Position;
        }

        #endregion

        public StallController GetController()
        {
            // Builds a new controller on every call; callers keep their own instance.
            return new StallController(this);
        }

        #region QUERY MEMBERS

        /// <summary>
        /// Every query method follows the same pattern: block first, then send the request, and
        /// leave unblocking to the matching ServerAnswer method.
        /// </summary>
        public void StallSendMerchantAway()
        {
            MakeBlock(true);
            StallSendMerchantAwayServerQuery();
        }

        public void StallSummonMerchantNow()
        {
            MakeBlock(true);
            StallSummonMerchantNowServerQuery();
        }

        public void StallCallHelpForSlot(StallSlot slot)
        {
            MakeBlock(true);
            StallCallHelpForSlotServerQuery(slot.Id);
        }

        public void StallProvideHelpForSlot(StallSlot slot)
        {
            MakeBlock(true);
            StallProvideHelpForSlotServerQuery(slot.Id);
        }

        public void StallLoadSlot(StallSlot slot)
        {
            MakeBlock(true);
            StallLoadSlotServerQuery(slot.Id);
        }

        public void StallIncreaseDepartureTime()
        {
            // Only one extension is allowed per order; the flag is set in
            // StallIncreaseDepartureTimeServerAnswer.
            if (Order.DepartureTimeIncreased)
            {
                return;
            }
            Action onSpendComplete = delegate ()
            {
                MakeBlock(true);
                StallIncreaseDepartureTimeServerQuery();
            };
            // The same callback is passed in both callback positions, so the request is sent
            // whichever of them Spend invokes.
            Toolbox.Instance.RequirementsManager.Spend(StallType.TollForIncreaseMerchantStay, null, onSpendComplete, onSpendComplete);
        }

        public void StallSendThanksLetter(StallSlot slot)
        {
            // The slot is marked before the request is sent, and the UI is not blocked for this
            // action.
            slot.ThankLetterSended = true;
            StallSendThankLetterServerQuery(slot.Id);
        }

        public void StallFetchOrder()
        {
            MakeBlock(true);
            StallFetchOrderServerQuery();
        }

        #endregion

        #region SERVER ANSWER MEMBERS

        public void StallSendMerchantAwayServerAnswer(StallOrder upcomingOrder)
        {
            // The reward is computed while Order still holds the finished order, so this must run
            // before the replacement below.
            GetRewardForFinishingOrder(Order);
            ReplaceOrderAndUpdateTimers(upcomingOrder);

            MakeCloseMainDialog();
            MakeBlock(false);
            MakeUpdate();
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                        Toolbox.Instance.AchievementManager.AchievementId_SendAircraftThirdOrderBoard, 1);
            
        }

        /// <summary>
        /// Hands out the available rewards: through a reward dialog if the stall dialog is open
        /// (closing the main dialog first), or straight into resources otherwise. It then reports
        /// an economy transaction built from every slot toll as a loss and every reward as a gain.
        /// </summary>
        private void GetRewardForFinishingOrder(StallOrder order)
        {
            var reward = order.GetRewardsAvailable();
            if (reward.Count > 0)
            {
                if (Toolbox.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(StallDialogController)))
                {
                    MakeCloseMainDialog();
                    Toolbox.Instance.RequirementsManager.ShowDialogRewardWindow(reward,
                        new RequirementRewardWindowDialogItem.RewardsData(), null);
                }
                else
                {
                    Toolbox.Instance.RequirementsManager.Add(reward);
                }
            }

            var tmpHard = 0;
            var tmpSoft = 0;
            List<KeyValuePair<string, int>> changesList = new List<KeyValuePair<string, int>>();
            List<Requirement> tollList = new List<Requirement>();
            // Tolls are read from the three lines of the current Order, one per slot; e.g. a slot
            // with a toll of 3 of a resource adds that resource's name with -3.
            tollList.AddRange(Order.Line1.Select(x => x.Toll).ToList());
            tollList.AddRange(Order.Line2.Select(x => x.Toll).ToList());
            tollList.AddRange(Order.Line3.Select(x => x.Toll).ToList());
            for (int index = 0; index < tollList.Count; index++)
            {
                Requirement req = tollList[index];
                changesList.Add(new KeyValuePair<string, int>(req.GetName(), -req.Count));
            }
            for (int i = 0; i < reward.Count; i++)
            {
                Requirement req = reward[i];
                changesList.Add(new KeyValuePair<string, int>(req.GetName(), req.Count));
            }

            // GetDeltaResources folds the name/delta pairs into a summary and returns the hard and
            // soft currency totals through the out values.
            var summary = AnalyticManager.GetDeltaResources(changesList, out tmpHard, out tmpSoft);
            AnalyticManager.SendEvent(
              AnalyticEventTable.economy_transactions,
              new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                  (AnalyticEventType.ThirdOrderBoardAction.ToString())),
              new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                  (AnalyticEventSubtype.ThirdOrderBoard_AirplaneSent)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
              new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
                  (0)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                  (tmpHard)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                  (tmpSoft)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), summary),
              new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),("Third Order Board")));
        }

        /// <summary>
        /// Three cases follow from now versus the order's times. Take now = 1000. Arrival 1100
        /// means the merchant is still away: a timer fires in 100 s and re-enters here with the
        /// same order, which by then falls into the second case. Arrival 900 with departure 1200
        /// means the merchant is present: a departure timer is set and the ship is shown. If both
        /// times are past, a new order is fetched.
        /// </summary>
        public void ReplaceOrderAndUpdateTimers(StallOrder order)
        {
			//стираем предудыущий таймер вылета корабля, чаобы он доложе не вылетал.
            if (_orderArrivalTimer != null) {
                TimerDispatcher.Instance.RemoveListener (_orderArrivalTimer);
                _orderArrivalTimer = null;
            }

            if (_orderDepartureTimer != null) {
                TimerDispatcher.Instance.RemoveListener (_orderDepartureTimer);
                _orderDepartureTimer = null;
            }

            // Both timers are already cleared at this point, so a null order leaves the previous
            // Order in place with nothing scheduled.
            if (order == null)
            {
                SystemInformationController.Debug("upcoming Stall order is null" );
                return;
            }
            // The ship is hidden first; only the branches below decide whether it shows again.
            MakeShipGOActive(false);
            Order = order;
           
            int currentTime = TimeUtils.CalculateNowTime();
            
			//первый сценарий - заказчик еще не в пути
            if (Order.OrderArrivalTime > currentTime)
            {
                ShowFieldCharacter(false);
                // The callback passes the current Order, which is whatever order is installed when
                // the timer fires.
                _orderArrivalTimer = TimerDispatcher.Instance.AddListner(Order.OrderArrivalTime - currentTime,
                    () =>
                    {
                        ReplaceOrderAndUpdateTimers(Order);
                        MakeUpdate();
                        MakeCloseMainDialog();
                    });
                // Plays the fly-away animation when the time left to arrival, minus the return
                // delay, is under 3 s; e.g. 100 s left with a delay of 98 gives 2, so the ship is
                // shown and flies off.
                if (Order.OrderArrivalTime - currentTime - StallType.DelayForMerhantToReturn < 3)
                {
                    MakeShipGOActive(true);
                    MakeShipDeparture(StallType.SecondsShipGameObjectToFlyAway, () =>
                    {
                        MakeShipGOActive(false);
                    });
                }

            }
			//второй сценарий - мерчант в пути 
            else if (Order.OrderDepartureTime > currentTime)
            {
				//$info мерчант по дороге
                _orderDepartureTimer = TimerDispatcher.Instance.AddListner(Order.TimeLeftUntilDeparture,
                        () =>
                        {
							//Продать по сохраненному прайсу
                            GetRewardForFinishingOrder(Order);
                           // Fetching blocks the stall until StallFetchOrderServerAnswer installs
                           // the next order.
                           StallFetchOrder();
                            //make gameObject to fly away
                            MakeShipDeparture(StallType.SecondsShipGameObjectToFlyAway, () =>
                            {
                                MakeShipGOActive(false);
                            });
                        });
                MakeShipGOActive(true);
               
                // Plays the landing animation only if the ship arrived more recently than the
                // animation lasts; e.g. arrived 2 s ago with a 5 s animation plays it, while 10 s
                // ago snaps the ship to landed.
                if (currentTime - order.OrderArrivalTime < StallType.SecondsShipGameObjectToCome)
                {
                    MakeShipArrive(StallType.SecondsShipGameObjectToCome, () =>
                    {
                        // MerchantIsOnLand is set only when a handler runs the arrival callback.
                        Order.MerchantIsOnLand = true;
                        
                        MakeUpdate();
                        ShowFieldCharacter(true);
                    });
                }
                else
                {
                    MakeShipLanded();
                    Order.MerchantIsOnLand = true;
                    MakeUpdate();
                    ShowFieldCharacter(true);
                }
            }
            else
            {
                ShowFieldCharacter(false);
                // Both times have passed, so the current order is over and the next one is
                // requested.
                StallFetchOrder();
                SystemInformationController.Debug("Order timings are invalid");
            }
        }

        void ShowFieldCharacter(bool show)
        {
            if (OnShowCharacterFieldController != null)
                OnShowCharacterFieldController(show);
        }

        /// <summary>
        /// Looks up the slot by id in the current order; an unknown id just unblocks, with no flag,
        /// update or analytics.
        /// </summary>
        public void StallCallHelpForSlotServerAnswer(long slotIdHelpWasRequested)
        {
            StallSlot slot = Order.GetSlot(slotIdHelpWasRequested);
            if (slot == null)
            {
                MakeBlock(false);
                return;
            }
            slot.HelpRequested = true;
            MakeBlock(false);
            MakeUpdate();
            AnalyticManager.SendEvent(
                    AnalyticEventTable.task_completes,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(),
                        (AnalyticEventType.CallForHelpWithThirdOrderBoard.ToString())),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                        (0)),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                        (0)));
        }

        /// <summary>
        /// The reply carries either an updated slot, which replaces the slot with the same id and
        /// pays the toll and the helper rewards, or a whole order to install. The achievement and
        /// analytics event are sent in every case, including when both are null.
        /// </summary>
        public void StallProvideHelpForSlotServerAnswer(StallSlot slot, StallOrder order)
        {
            if (slot != null)
            {
                Order.ReplaceSlotWithId(slot.Id, slot);
                Toolbox.Instance.RequirementsManager.Spend(slot.Toll, null, null, null);
                var rewardsForFriendHelper = slot.GetRewardsForFriendHelper();
                if (rewardsForFriendHelper != null)
                {
                    foreach (Requirement reward in rewardsForFriendHelper)
                    {
                        Toolbox.Instance.RequirementsManager.DropAndCollect(reward, UnityEngine.Vector3.zero, true);
                    }
                }
            }
            else if (order != null)
            {
                ReplaceOrderAndUpdateTimers(order);
            }
            MakeBlock(false);
            MakeUpdate();
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                        Toolbox.Instance.AchievementManager.AchievementId_HelpOnFriendField, 1);
            AnalyticManager.SendEvent(
                    AnalyticEventTable.task_completes,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(),
                        (AnalyticEventType.HelpFriendWithThirdOrderBoard.ToString())),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                        (0)),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                        (0)));

        }

        public void StallHelpWasProvidedServerAnswer(StallSlot slot)
        {
            // Expects a non-null slot; it replaces the slot with the same id in the current order.
            Order.ReplaceSlotWithId(slot.Id, slot);
            MakeBlock(false);
            MakeUpdate();
        }
        /// <summary>
        /// Marks the slot loaded, pays its toll and drops its rewards, then reports the toll as a
        /// loss and each reward as a gain; an unknown slot id only unblocks.
        /// </summary>
        public void StallLoadSlotServerAnswer(long slotId)
        {
            StallSlot slot = Order.GetSlot(slotId);
            if (slot == null)
            {
                MakeBlock(false);
                return;
            }
            slot.IsLoaded = true;
            Toolbox.Instance.RequirementsManager.Spend(slot.Toll, null, null, null);
            foreach (Requirement reward in slot.Reward)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(reward, UnityEngine.Vector3.zero, true);
            }
            MakeBlock(false);
            MakeUpdate();
            var tmpHard = 0;
            var tmpSoft = 0;
            List<KeyValuePair<string, int>> changesList = new List<KeyValuePair<string, int>>();
            changesList.Add(new KeyValuePair<string, int>(slot.Toll.GetName(), -slot.Toll.Count));
            for (int i = 0; i < slot.Reward.Count; i++)
            {
                var req = slot.Reward[i];
                changesList.Add(new KeyValuePair<string, int>(req.GetName(), req.Count));
            }
            var summary = AnalyticManager.GetDeltaResources(changesList, out tmpHard, out tmpSoft);
            AnalyticManager.SendEvent(
              AnalyticEventTable.economy_transactions,
              new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                  (AnalyticEventType.ThirdOrderBoardAction.ToString())),
              new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                  (AnalyticEventSubtype.ThirdOrderBoard_ItemPutCell)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
              new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
                  (0)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                  (tmpHard)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                  (tmpSoft)),
              new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), summary),
              new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),("Third Order Board")));

        }
        public void StallSummonMerchantNowServerAnswer(int newArrivalTime)
        {
            // Measured before the arrival time is overwritten, so analytics gets the seconds that
            // were skipped; e.g. arrival 1300 at now 1000 gives 300.
            int timeLeftUntilArrive = Order.OrderArrivalTime - TimeUtils.CalculateNowTime();
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_ThirdOrderBoardComingBack,
                     timeLeftUntilArrive, "Third Order Board");
            Order.OrderArrivalTime = newArrivalTime;

            // Re-running the replacement with the same order object cancels the old arrival timer
            // and schedules from the new time.
            ReplaceOrderAndUpdateTimers(Order);
            MakeCloseMainDialog();
            MakeBlock(false);
            MakeUpdate();
        }

        public void StallIncreaseDepartureTimeServerAnswer(int newDepartureTime)
        {
            // Setting the flag stops StallIncreaseDepartureTime from asking again, and the
            // replacement below reschedules the departure timer.
            Order.OrderDepartureTime = newDepartureTime;
            Order.DepartureTimeIncreased = true;

            ReplaceOrderAndUpdateTimers(Order);
            MakeBlock(false);
            MakeUpdate();
            var tmpHard = 0;
            var tmpSoft = 0;
            // The reported cost is the configured toll, not an amount from the reply.
            var   summary = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>() { new KeyValuePair<string, int>(StallType.TollForIncreaseMerchantStay.GetName(), -StallType.TollForIncreaseMerchantStay.Count) }, out tmpHard, out tmpSoft);
            AnalyticManager.SendEvent(
            AnalyticEventTable.economy_transactions,
            new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                (AnalyticEventType.ThirdOrderBoardAction.ToString())),
            new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                (AnalyticEventSubtype.ThirdOrderBoard_Prolong)),
            new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
            new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
                (0)),
            new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                (tmpHard)),
            new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                (tmpSoft)),
            new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), summary),
             new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),("Third Order Board")));
        }

        public void StallFetchOrderServerAnswer(StallOrder order)
        {
            // A null order only logs and unblocks, keeping the previous order but with its timers
            // cancelled.
            ReplaceOrderAndUpdateTimers(order);
            MakeBlock(false);
            MakeUpdate();
        }

        #endregion

        #region BACKEND HELPER MEMBERS
        /// <summary>
        /// Each query builds a StallMessage_Proto with its function code, plus the slot id where
        /// one applies, and sends it on the STALL module.
        /// </summary>
        private void StallSendMerchantAwayServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_SEND_MERCHANT;
            Debug.Log("Start send message STALL_SEND_MERCHANT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        public void StallSummonMerchantNowServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_SUMMON_MERCHANT_NOW;
            Debug.Log("Start send message STALL_SUMMON_MERCHANT_NOW");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallStartRestoringServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_START_RESTORE;

            Debug.Log("Start send message STALL_START_RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallBoostRestoringServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_ACCELERATE_RESTORE;
            Debug.Log("Start send message STALL_ACCELERATE_RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallRestoringCompleteServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_COMPLETE_RESTORE;
            Debug.Log("Start send message STALL_COMPLETE_RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallCallHelpForSlotServerQuery(long slotId)
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_CALL_HELP;
            proto.SlotId = slotId;
            Debug.Log("Start send message STALL_CALL_HELP");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallLoadSlotServerQuery(long slotId)
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_LOAD_SLOT;
            proto.SlotId = slotId;
            Debug.Log("Start send message STALL_LOAD_SLOT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallIncreaseDepartureTimeServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_INCREASE_DEPATURE_TIME;
            Debug.Log("Start send message STALL_INCREASE_DEPATURE_TIME");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallProvideHelpForSlotServerQuery(long slotId)
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_SEND_HELP;
            proto.SlotId = slotId;
            // The helper is identified by the local player's own id.
            proto.Friend = Toolbox.Instance.DynamicData.PlayerData.Id;

            Debug.Log("Start send message STALL_SEND_HELP");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallSendThankLetterServerQuery(long slotId)
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_SEND_THANK_LETTER;
            proto.SlotId = slotId;
            Debug.Log("Start send message STALL_SEND_THANK_LETTER");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }

        private void StallFetchOrderServerQuery()
        {
            StallMessage_Proto proto = new StallMessage_Proto();
            proto.Function = StallFunction.STALL_FETCH_ORDER;
            Debug.Log("Start send message STALL_FETCH_ORDER");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.STALL, proto);
        }
        #endregion

        public void StartRestoring()
        {
            // Spend's success path blocks and sends the start request; its other callback calls
            // StartRestoring again, which starts the whole spend over.
            Toolbox.Instance.RequirementsManager.Spend(StallType.TollForRestore, null, () =>
            {
                MakeBlock(true);
                StallStartRestoringServerQuery();
            }, () => { StartRestoring(); });
        }

        public void StallRestoringStartedServerAnswer(int startTime)
        {
            // State is set before the timer is computed, so TimeToFinishRestore is not -1 when the
            // previous state lay past RESTORING.
            StartTimeForRestore = startTime;
            State = StructureState.RESTORING;

            MakeUpdate();
            CalculateRestoringTimer();
            MakeBlock(false);
        }

        private void CalculateRestoringTimer()
        {
            int secondsToWait = TimeToFinishRestore;
            if (secondsToWait >= 0)
            {
                // Any earlier restoration timer is removed, so at most one is pending.
                if (_currentBuildingTimer != null)
                    TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
                _currentBuildingTimer = TimerDispatcher.Instance.AddListner(secondsToWait, CompleteBuildingAfterTime);
            }
        }

        /// <summary>
        /// The timer only triggers a redraw; finishing restoration still needs Restore and the
        /// server reply.
        /// </summary>
        private void CompleteBuildingAfterTime()
        {
            MakeUpdate();
        }

        public void BoostRestoring()
        {
            // Only acts during restoration. The crystal spend is skipped during the tutorial, or
            // when the boost cost for the remaining time is 0, and the request is sent directly.
            if (State == StructureState.RESTORING)
            {
                System.Action finishCallback = () =>
                {
                    MakeBlock(true);
                    StallBoostRestoringServerQuery();
                };
                if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore) > 0)
                {
                    Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType,
                        Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore)), null, finishCallback,
                        null);
                }
                else
                {
                    finishCallback();
                }
            }

        }

        public void StallBoostRestoringServerAnswer(int newStartTime)
        {
            // Read before StartTimeForRestore changes, so analytics gets the time that was
            // skipped.
            int timeLeftUntilRestore = TimeToFinishRestore;

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_ThirdOrderBoardRestoration,
                    timeLeftUntilRestore,"Third Order Board");

            StartTimeForRestore = newStartTime;
            // The old timer is removed and no new one is scheduled here.
            TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
            MakeUpdate();
            MakeBlock(false);
        }

        public override void Restore()
        {
            // Completion goes through the server first; base.Restore runs only in
            // StallRestoringCompleteServerAnswer.
            MakeBlock(true);
            StallRestoringCompleteServerQuery();
        }

        public void StallRestoringCompleteServerAnswer( StallOrder upcomingOrder)
        {
            // State changes before the order is installed. Rewards, achievement and analytics
            // follow, then unblocking, and base.Restore comes last.
            State = StructureState.COMPLETE;
            TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
            ReplaceOrderAndUpdateTimers(upcomingOrder);
            MakeUpdate();
            foreach (Requirement reward in StallType.RewardForRestore)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(reward, UnityEngine.Vector3.zero, true);
            }
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                        Toolbox.Instance.AchievementManager.AchievementId_RestoreThirdOrderBoard, 1);
            AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_ThirdOrderBoard,
                    StallType.TollForRestore, StallType.RewardForRestore, "Third Order Board");

            MakeBlock(false);
               base.Restore();
        }

        public void MakeBlock(bool shouldBeBlocked)
        {
            // The flag is stored before the handlers run, so a handler reading IsBlocked sees the
            // new value.
            IsBlocked = shouldBeBlocked;
            if (BlockPlaceableController != null)
                BlockPlaceableController(shouldBeBlocked);
            if (BlockDialogController != null)
                BlockDialogController(shouldBeBlocked);
        }

        public void MakeUpdate()
        {
            if (Update != null)
                Update();
        }

        public void MakeCloseMainDialog()
        {
            if (CloseMainDialog != null)
                CloseMainDialog();
        }

        public void MakeShipArrive(int secondsToFlyIn, Action callback)
        {
            // With no subscriber the callback is never run, so anything deferred into it does not
            // happen.
            if (OnShipAboutToArrive != null)
                OnShipAboutToArrive(secondsToFlyIn, callback);
        }

        public void MakeShipDeparture(int secondsToFlyAway, Action callback)
        {
            if (OnShipAboutToDeparture != null)
                OnShipAboutToDeparture(secondsToFlyAway, callback);
        }

        public void MakeShipGOActive(bool active)
        {
            if (OnMakeShipGOActive != null)
                OnMakeShipGOActive(active);
        }

        public void MakeShipLanded()
        {
            if (OnMakeShipLanded != null)
                OnMakeShipLanded();
        }
    }
}
