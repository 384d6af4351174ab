/*
 * A totem beside a temple that produces an element over a fixed period for the player to collect.
 * It keeps the production start time and arms a dispatcher timer for the remaining time, raising
 * StateChanged when production ends. Collecting and boosting block the totem and send a TOTEM
 * message. The matching server answer then resets the start time, unblocks the totem, re-arms the
 * timer and raises the events. While blocked, both actions return at once, so repeated taps send
 * no second query.
 */
using System;
using UnityEngine;
using Assets.Common;
using Assets.Arch.Mvc;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Тотем при храме: раз в Type.ProducingTime производит элемент, который игрок собирает
    /// </summary>
    public class TotemItem : Item, Assets.Arch.Interop.ICalculate
    {
        #region Events

        public event Action StateChanged;

        public event Action<bool> Block;

        // элемент собран
        public event Action Collect;

        #endregion

        public int Id { get; set; }

        public TotemType Type { get; private set; }

        public Vector3 Position { get; set; }

        public int StartProducingTime { get; set; }

        public bool IsBlocked { get; private set; }

        /// <summary>
        /// At most one timer is armed: CalculateData removes the old one first, and
        /// ProducingFinished clears it when it fires.
        /// </summary>
        private Arch.Interop.Timers.TimerListener _timer;

        public TotemItem(TotemItem_Proto totemItem)
        {
            Id = totemItem.Id;
            // Needs the admin data loaded. An unknown type id throws KeyNotFoundException from the
            // dictionary indexer.
            Type = Toolbox.Instance.AdminData.TotemTypes.Rows[totemItem.Type];
            Position = new Vector3(totemItem.Position);
            StartProducingTime = totemItem.StartProducingTime;
        }

        /// <summary>
        /// Collecting requires this to be 0 or less; boosting requires it to be above 0.
        /// </summary>
        public int TimeToFinish
        {
            get { return TimeUtils.CalculateTimeToFinish(StartProducingTime, Type.ProducingTime); }
        }

        // храм, при котором стоит тотем
        public TempleItem ParentTemple
        {
            get
            {
                var dynamicData = Toolbox.Instance.DynamicData;
                // Checks four temples by reference; returns null when none of them holds this
                // totem.
                if (dynamicData.LibraryItem != null && dynamicData.LibraryItem.TotemItem == this) return dynamicData.LibraryItem;
                if (dynamicData.LaboratoryItem != null && dynamicData.LaboratoryItem.TotemItem == this) return dynamicData.LaboratoryItem;
                if (dynamicData.LightTempleItem != null && dynamicData.LightTempleItem.TotemItem == this) return dynamicData.LightTempleItem;
                if (dynamicData.AirTempleItem != null && dynamicData.AirTempleItem.TotemItem == this) return dynamicData.AirTempleItem;
                return null;
            }
        }

        public void CalculateData()
        {
            if (_timer != null)
            {
                Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(_timer);
                _timer = null;
            }

            // No timer is armed when production has already finished.
            int time = TimeToFinish;
            if (time > 0)
            {
                _timer = Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(time, ProducingFinished);
            }
        }

        private void ProducingFinished()
        {
            _timer = null;
            MakeStateChanged();
        }

        private void MakeStateChanged()
        {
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

        public void CollectElements()
        {
            if (TimeToFinish > 0 || IsBlocked) return;

            // When the element does not fit in storage, nothing is sent and the totem stays
            // unblocked.
            if (Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(Type.ElementToProduce, false))
            {
                MakeBlock(true);
                SendQuery(TotemFunction.TOTEM_COLLECT);
            }
        }

        public void CollectServerAnswer(int time)
        {
            StartProducingTime = time;
            MakeBlock(false);

            if (Collect != null)
            {
                Collect();
            }

            CalculateData();
            MakeStateChanged();
        }

        public void BoostProduction()
        {
            if (TimeToFinish <= 0 || IsBlocked) return;

            Action localAction = () =>
            {
                MakeBlock(true);
                SendQuery(TotemFunction.TOTEM_ACCELERATE);
            };

            // The cost depends on the remaining time. During the tutorial, or when the cost is 0,
            // the query goes out for free; otherwise it is sent only through Spend's callback,
            // after the crystals are paid.
            int cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish);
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
            // Kept before the start time changes, so the analytics event reports the time that was
            // skipped.
            int timeBeforeAccelerate = TimeToFinish;
            // Moves the start back one whole period, so start plus ProducingTime equals the
            // server's time. With a period of 600 and time 10000, the start becomes 9400.
            StartProducingTime = time - Type.ProducingTime;
            MakeBlock(false);

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_TotemProducing, timeBeforeAccelerate, "Totem");

            CalculateData();
            MakeStateChanged();
        }

        private void SendQuery(TotemFunction function)
        {
            TotemMessage_Proto messageToSend = new TotemMessage_Proto();
            messageToSend.Function = function;
            messageToSend.Id = Id;

            Debug.Log("Start send message TOTEM " + function);
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TOTEM, messageToSend);
        }
    }
}
