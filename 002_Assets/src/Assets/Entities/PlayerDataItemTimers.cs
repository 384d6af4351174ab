/*
 * Schedules two recurring bot actions for the player: buying an item from the roadside shop and
 * restoring a plant. Each action has a start time from the server, and that start time plus a
 * duration from the admin bot settings gives a countdown. A listener registered with the timer
 * dispatcher fires when the countdown ends, and its callback only sends a bot request to the
 * server. The timer is rescheduled once the matching ServerAnswer method receives a new start
 * time. The constructor only copies start times, so CalculateTimers must be called before any
 * listener exists.
 */
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class PlayerDataItemTimers
    {
        /// <summary>
        /// Reference points for the two countdowns, replaced by the server's answer after each
        /// action fires.
        /// </summary>
        public int BotBuysUsersRoadsideshopItemStartTime;
        public int BotRestoresUsersPlantStartTime;

        /// <summary>
        /// Currently registered dispatcher listeners, kept so a recalculation can remove the old
        /// one first; null until the first calculation.
        /// </summary>
        public TimerListener BotBuysUsersRoadsideshopItemTimer;
        public TimerListener BotRestoresUsersPlantTimer;

        public PlayerDataItemTimers(PlayerDataTimers_Proto proto)
        {
            BotBuysUsersRoadsideshopItemStartTime = proto.BotBuysUsersRoadsideshopItemStartTime;
            BotRestoresUsersPlantStartTime = proto.BotRestoresUsersPlantStartTime;
        }

       /// <summary>
       /// Remaining time before the buy action, derived from the stored start time and the buy
       /// interval read from admin data on every access.
       /// </summary>
       public int TimeBeforeBotBuysUsersRoadsideshopItem
        {
            get
            {
                return Common.TimeUtils.CalculateTimeToFinish(BotBuysUsersRoadsideshopItemStartTime, Toolbox.Instance.AdminData.BotData.BuysUsersRoadsideshopItemTime);
            }
        }

        public int TimeBeforeBotRestoresUsersPlantStartTime
        {
            get
            {
                return Common.TimeUtils.CalculateTimeToFinish(BotRestoresUsersPlantStartTime, Toolbox.Instance.AdminData.BotData.RestoresUsersPlantTime);
            }
        }

        public void CalculateTimers()
        {
            CalculateBotBuysUsersRoadsideshopItemTimer();
            CalculateBotRestoresUsersPlantTimer();
        }
        public void CalculateBotBuysUsersRoadsideshopItemTimer()
        {
            // Drops any previous listener first so that repeated recalculations, such as after a
            // server answer, do not stack several pending buy timers.
            if (BotBuysUsersRoadsideshopItemTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(BotBuysUsersRoadsideshopItemTimer);
            }
            BotBuysUsersRoadsideshopItemTimer = TimerDispatcher.Instance.AddListner(TimeBeforeBotBuysUsersRoadsideshopItem, BotBuysUsersRoadsideshopItem);
        }

        public void CalculateBotRestoresUsersPlantTimer()
        {
            if (BotRestoresUsersPlantTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(BotRestoresUsersPlantTimer);
            }
            BotRestoresUsersPlantTimer = TimerDispatcher.Instance.AddListner(TimeBeforeBotRestoresUsersPlantStartTime, BotRestoresUsersPlant);
        }

        #region BotBuysUsersRoadsideshopItem

        private void BotBuysUsersRoadsideshopItem()
        {
            BotBuysUsersRoadsideshopItemServerQuery();
        }

        /// <summary>
        /// Storing the server's start time before recalculating makes the next countdown run from
        /// that time.
        /// </summary>
        public void BotBuysUsersRoadsideshopItemServerAnswer(int newStartTime)
        {
            BotBuysUsersRoadsideshopItemStartTime = newStartTime;
            CalculateBotBuysUsersRoadsideshopItemTimer();
        }

        #endregion BotBuysUsersRoadsideshopItem

        #region BotRestoresUsersPlant

        private void BotRestoresUsersPlant()
        {
            BotRestoresUsersPlantServerQuery();
        }

        public void BotRestoresUsersPlantServerAnswer(int newStartTime)
        {
            BotRestoresUsersPlantStartTime = newStartTime;
            CalculateBotRestoresUsersPlantTimer();
        }

        #endregion BotRestoresUsersPlant


        #region server queries

        private void BotBuysUsersRoadsideshopItemServerQuery()
        {
            var proto = new BotMessage_Proto();
            proto.Function = BotFunction.BOT_TRY_TO_BUY_ROADSIDESHOP_SLOT;
            UnityEngine.Debug.Log("Start send message BOT BUYING ROADSIDESHOP SLOT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BOT, proto);
        }
        private void BotRestoresUsersPlantServerQuery()
        {
            var proto = new BotMessage_Proto();
            proto.Function = BotFunction.BOT_TRY_TO_RESTORE_PLANT;
            UnityEngine.Debug.Log("Start send message BOT RESTORING PLANT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BOT, proto);
        }
        #endregion server queries
    }
}
