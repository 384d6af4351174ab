/*
 * Models one cell of the order board: the order it shows and a recovery countdown that starts
 * after an order is rejected. Complete spends the order's cost, while Reject and BoostRestoring
 * block the cell and send a server query. Each answer swaps the order in the shared order list,
 * sets or clears the recovery start, unblocks, and raises events for views. While TimeToFinish is
 * positive the cell counts as rejected, and a timer raises Update when the countdown ends.
 * CalculateDynamicData starts that timer for a cell loaded while recovering.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Ячейка дерева заказов: текущий заказ или восстановление после отказа.
    /// </summary>
    public class OrderCellItem : Item
    {
        /// <summary>
        /// A static event shared by all cells; it carries the order that was just completed.
        /// </summary>
        public static event Action<OrderItem> OnOrderCompletedDetailed;

        public event Action Update;
        public event Action<bool> Block;
        public event Action<int, OrderItem> OrderHasBeenCompleted;
        public event Action<int, OrderItem> OrderHasBeenRejected;

        private TimerListener _recoveryTimer;

        public OrderCellItem(OrderTreeCellItem_Proto proto)
        {
            Id = proto.Id;
            OrderId = proto.Order;
            StartTimeForRecovery = proto.StartTimeForRecovery;
            OrderCellType orderCellType;
            // An unknown type id is only logged and leaves OrderCellType null.
            if (!Toolbox.Instance.AdminData.OrderCellTypes.Rows.TryGetValue(proto.Type, out orderCellType))
            {
                SystemInformationController.Debug("Couldn't find OrderCellType of Id: " + proto.Type);
            }
            OrderCellType = orderCellType;

            // Every cell subscribes to the shared ad event. The handler filters by place and by
            // IsAwaitingAdsView, so only the cell waiting for the ad reacts.
            Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent += HandleOnAdsWatchEnded;
        }

        public int Id { get; private set; }
        public int OrderId { get; set; }
        public int StartTimeForRecovery { get; private set; }
        public OrderCellType OrderCellType { get; private set; }
        public bool IsBlocked { get; private set; }
        public bool IsAwaitingAdsView { get; set; }

        public OrderItem Order
        {
            // Looked up by id on every read, so it returns null once the order has been removed
            // from the shared list.
            get { return Toolbox.Instance.DynamicData.OrderItems.Find(OrderId); }
        }

        public int TimeToFinish
        {
            get { return TimeUtils.CalculateTimeToFinish(StartTimeForRecovery, OrderCellType.TimeForRecovery); }
        }

        public bool IsRejected
        {
            // A cell is rejected exactly while its recovery countdown is positive.
            get { return TimeToFinish > 0; }
        }

        public bool IsSelected
        {
            get { return Toolbox.Instance.DynamicData.OrderCellItems.SelectedCellId == Id; }
        }

        public void CalculateDynamicData()
        {
            CalculateRecoveryTimer();
        }

        public void Complete()
        {
            OrderItem order = Order;
            // Nothing happens when there is no order or the cell is recovering. The cell blocks
            // and the query goes out only inside Spend's callback.
            if (order == null || IsRejected)
            {
                return;
            }
            Toolbox.Instance.RequirementsManager.Spend(order.TollToComplete, null, () =>
            {
                MakeBlock(true);
                CompleteOrderServerQuery();
            }, null);
        }

        public void CompleteOrderServerAnswer(OrderItem newOrder)
        {
            // The old order is read before ReplaceOrder changes OrderId, so its rewards can be
            // dropped and it can be removed from the shared list.
            OrderItem oldOrder = Order;
            if (oldOrder != null)
            {
                DropRewards(oldOrder.RewardForComplete);
                Toolbox.Instance.DynamicData.OrderItems.Remove(oldOrder.Id);
            }
            ReplaceOrder(newOrder);

            // Unblocked before the events are raised, so handlers see an active cell.
            MakeBlock(false);
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                Toolbox.Instance.AchievementManager.AchievementId_CompleteOrderFirstOrderBoard, 1);
            if (oldOrder != null && OnOrderCompletedDetailed != null)
            {
                OnOrderCompletedDetailed(oldOrder);
            }
            MakeUpdate();
            if (OrderHasBeenCompleted != null)
            {
                OrderHasBeenCompleted(Id, newOrder);
            }
            // Runs last, so the tutorial advances only after the cell state and its events are
            // done.
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_OrderTreeCompleteOrder);
        }

        public void Reject()
        {
            MakeBlock(true);
            RejectOrderServerQuery();
        }

        public void RejectOrderServerAnswer(OrderItem newOrder, int startTimeForRecovery)
        {
            // Unlike completion, no rewards are given; the new order is stored and the server's
            // recovery start begins the countdown.
            OrderItem oldOrder = Order;
            if (oldOrder != null)
            {
                Toolbox.Instance.DynamicData.OrderItems.Remove(oldOrder.Id);
            }
            ReplaceOrder(newOrder);
            StartTimeForRecovery = startTimeForRecovery;
            // Restarts the timer from the new start, so the view gets Update when recovery ends.
            CalculateRecoveryTimer();

            MakeBlock(false);
            if (OrderHasBeenRejected != null)
            {
                OrderHasBeenRejected(Id, newOrder);
            }
            MakeUpdate();
        }

        public void BoostRestoring()
        {
            // Only a rejected cell can be boosted. The cost follows the time left, and a zero cost
            // skips spending.
            if (!IsRejected)
            {
                return;
            }
            int cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish);
            Action boostAction = () =>
            {
                MakeBlock(true);
                BoostOrderServerQuery(OrderFunction.ORDER_ACCELERATE);
            };
            if (cost > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(
                    new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, cost), null, boostAction, null);
            }
            else
            {
                boostAction();
            }
        }

        public void BoostOrderServerAnswer(int newStartTime)
        {
            // TimeToFinish is read before FinishRecovery resets the start, so the analytic reports
            // the time skipped.
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_FirstOrderBoardOrderRestoring, TimeToFinish, "Order Tree");
            FinishRecovery();
        }

        public void BoostOrderAfterAdsServerAnswer(int newStartTime)
        {
            // The ad wait is cleared, so a later ad at the same place does not boost this cell
            // again.
            IsAwaitingAdsView = false;
            FinishRecovery();
        }

        private void HandleOnAdsWatchEnded(ADsManager.PlaceType placeType)
        {
            if (IsAwaitingAdsView && placeType == ADsManager.PlaceType.FirstOrderBoardBoostRejectedOrder)
            {
                MakeBlock(true);
                BoostOrderServerQuery(OrderFunction.ORDER_ACCELERATE_AFTER_ADS);
            }
        }

        private void FinishRecovery()
        {
            // The start is reset to 0 and the pending timer removed, so no late Update fires for
            // the finished countdown.
            StartTimeForRecovery = 0;
            RemoveRecoveryTimer();
            MakeBlock(false);
            MakeUpdate();
        }

        private void ReplaceOrder(OrderItem newOrder)
        {
            if (newOrder != null)
            {
                // The order is added only if its id is not already known, so it is never stored
                // twice; the cell then points at it.
                if (Toolbox.Instance.DynamicData.OrderItems.Find(newOrder.Id) == null)
                {
                    Toolbox.Instance.DynamicData.OrderItems.Add(newOrder);
                }
                OrderId = newOrder.Id;
            }
        }

        private void DropRewards(List<Requirement> rewards)
        {
            Controller treeController = FindExistingController(Toolbox.Instance.DynamicData.OrderTreeItem);
            // Rewards drop from the order tree's scene object when it exists, otherwise from the
            // world origin.
            UnityEngine.Vector3 position = treeController != null && treeController.GameObject != null
                ? treeController.GameObject.transform.position
                : UnityEngine.Vector3.zero;
            for (int i = 0; i < rewards.Count; i++)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(rewards[i], position, true, null);
            }
        }

        private void CalculateRecoveryTimer()
        {
            RemoveRecoveryTimer();
            int timeToFinish = TimeToFinish;
            if (timeToFinish > 0)
            {
                // One timer covers the whole remaining time. Its callback clears the field before
                // raising Update, so RemoveRecoveryTimer does not try to remove a listener that
                // has already fired.
                _recoveryTimer = TimerDispatcher.Instance.AddListner(timeToFinish, () =>
                {
                    _recoveryTimer = null;
                    MakeUpdate();
                });
            }
        }

        private void RemoveRecoveryTimer()
        {
            if (_recoveryTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_recoveryTimer);
                _recoveryTimer = null;
            }
        }

        public void MakeBlock(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;
            if (Block != null)
            {
                Block(shouldBeBlocked);
            }
        }

        public void MakeUpdate()
        {
            if (Update != null)
            {
                Update();
            }
        }

        #region ServerQueries

        private void CompleteOrderServerQuery()
        {
            OrderMessage_Proto message = new OrderMessage_Proto
            {
                Function = OrderFunction.ORDER_COMPLETE,
                Id = OrderId,
                Cell = Id
            };
            UnityEngine.Debug.Log("Start send message ORDER_COMPLETE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ORDER, message);
        }

        private void RejectOrderServerQuery()
        {
            OrderMessage_Proto message = new OrderMessage_Proto
            {
                Function = OrderFunction.ORDER_CANCEL,
                Id = OrderId,
                Cell = Id
            };
            UnityEngine.Debug.Log("Start send message ORDER_CANCEL");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ORDER, message);
        }

        private void BoostOrderServerQuery(OrderFunction function)
        {
            OrderMessage_Proto message = new OrderMessage_Proto
            {
                Function = function,
                Id = OrderId,
                Cell = Id
            };
            // The paid and ad-paid boosts share this message; only Function differs.
            UnityEngine.Debug.Log("Start send message " + function);
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ORDER, message);
        }

        #endregion
    }
}
