/*
 * Tarsi chest state built from its proto, with its type looked up by index in admin data. The burn
 * and opening start times give remaining times through TimeUtils, or -1 when a start time is
 * negative. CalculateData restarts both timers on the shared dispatcher. The burn timer tells the
 * Tarsi house to finish burning this chest, and the open timer only removes its own listener when
 * it fires.
 */
using Assets.Arch.Interop;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class TarsiChestItem : Item, ICalculate
    {
        private TimerListener _burnTimer;
        private TimerListener _openTimer;

        public TarsiChestItem(TarsiChestItem_Proto tarsiChestItem)
        {
            Id = tarsiChestItem.Id;
            // The proto's type value is used as a row index, so it must be within the type table.
            Type = Toolbox.Instance.AdminData.TarsiChestTypes.Rows[tarsiChestItem.Type];
            StartBurnTime = tarsiChestItem.StartBurnTime;
            StartOpeningTime = tarsiChestItem.StartOpeningTime;
        }

        public int Id { get; private set; }
        public TarsiChestType Type { get; private set; }

        public int StartBurnTime { get; set; }
        public int StartOpeningTime { get; set; }

        public int BurnTimeLeft
        {
            get
            {
                int ret = -1;
                // A start time of zero still yields a remaining time here, but CalculateData
                // starts timers only for start times above zero.
                if (StartBurnTime >= 0)
                {
                    ret = TimeUtils.CalculateTimeToFinish(StartBurnTime, Type.TimeToBurn);
                }
                return ret;
            }
        }

        public int OpeningTimeLeft
        {
            get
            {
                int ret = -1;
                if (StartOpeningTime >= 0)
                {
                    ret = TimeUtils.CalculateTimeToFinish(StartOpeningTime, Type.TimeToOpen);
                }
                return ret;
            }
        }

        public void CalculateData()
        {
            // Stops both timers first so repeated calls do not add a second listener.
            StopBurnTimer();
            StopOpenTimer();

            if (StartBurnTime > 0)
            {
                // Fires after BurnTimeLeft, measured from the moment of this call.
                _burnTimer = TimerDispatcher.Instance.AddListner(
                    BurnTimeLeft,
                    () => { Toolbox.Instance.DynamicData.TarsiHouseItem.FinishBurnChest(Id); });
            }
            if (StartOpeningTime > 0)
            {
                _openTimer = TimerDispatcher.Instance.AddListner(
                    OpeningTimeLeft,
                    StopOpenTimer);
            }
        }

        public void StopBurnTimer()
        {
            if (_burnTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_burnTimer);
            }
        }

        public void StopOpenTimer()
        {
            if (_openTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_openTimer);
            }
        }
    }
}
