/*
 * Keeps the client copy of the world market: its lots, the time its list was last started, and a
 * block flag for pending requests. ListUpdate asks the server for a new list, and
 * ListUpdateServerAnswer replaces the lots and raises OnMarketCellsUpdated. An early refresh is
 * bought with crystals or earned by watching an ad. Either path blocks the market and sends its
 * query; the matching answer stores the new start time, unblocks, raises UpdateTimer and requests
 * a fresh list.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Мировой рынок: список лотов других игроков, обновляемый по таймеру.
    /// </summary>
    public class MarketItem : Item
    {
        public event Action<bool> Block;
        public event Action<List<MarketCellItem>> OnMarketCellsUpdated;
        public event Action UpdateTimer;

        public MarketItem(MarketItem_Proto proto)
        {
            Id = proto.Id;
            Position = new Vector3(proto.Position);
            StartTimeBetweenUpdate = proto.StartTimeBetweenUpdate;

            Cells = new List<MarketCellItem>();
            // A message with no lots gives an empty list, not null.
            if (proto.Cells != null)
            {
                for (int i = 0; i < proto.Cells.Count; i++)
                {
                    Cells.Add(new MarketCellItem(proto.Cells[i]));
                }
            }
        }

        public int Id { get; private set; }
        public Vector3 Position { get; set; }
        public int StartTimeBetweenUpdate { get; private set; }
        public List<MarketCellItem> Cells { get; private set; }
        public bool IsBlocked { get; private set; }

        public MarketType MarketType
        {
            get { return Toolbox.Instance.AdminData.MarketType; }
        }

        public bool IsAvaliableOnThisLevel
        {
            // The market opens once the player's level reaches the admin level; e.g. with level 5
            // required, a level-5 player passes.
            get { return MarketType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level; }
        }

        public int TimeBeforeUpdate
        {
            // Derived on each read from the stored start and the admin interval, so it needs no
            // ticking of its own.
            get { return TimeUtils.CalculateTimeToFinish(StartTimeBetweenUpdate, MarketType.TimeBetweenUpdate); }
        }

        public MarketController GetController()
        {
            return new MarketController(this, Toolbox.Instance.SceneController);
        }

        public void ListUpdate()
        {
            ListUpdateServerQuery();
        }

        public void ListUpdateServerAnswer(int time, List<MarketCellItem> cells)
        {
            StartTimeBetweenUpdate = time;
            // Cells now refers to the list passed in, and subscribers receive that same list.
            Cells = cells;
            if (OnMarketCellsUpdated != null)
            {
                OnMarketCellsUpdated(Cells);
            }
        }

        public void BoostUpdate()
        {
            // The cost is taken from the time left at the moment of the call.
            int cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeBeforeUpdate);
            Action boostAction = () =>
            {
                MakeBlock(true);
                BoostUpdateServerQuery();
            };
            // A zero cost sends the boost at once. Otherwise boostAction is handed to Spend, and
            // the market blocks and sends the query only when Spend invokes it.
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

        public void BoostUpdateServerAnswer(int time)
        {
            // TimeBeforeUpdate is read before StartTimeBetweenUpdate is replaced, so the analytic
            // reports the time the boost skipped.
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_WorldMarketUpdate, TimeBeforeUpdate, "World Market");
            StartTimeBetweenUpdate = time;
            MakeBlock(false);
            MakeUpdateTimer();
            ListUpdate();
        }

        /// <summary>
        /// Same steps as the paid boost answer, but no accelerate analytic is sent.
        /// </summary>
        public void BoostUpdateWatchAdsServerAnswer(int time)
        {
            StartTimeBetweenUpdate = time;
            MakeBlock(false);
            MakeUpdateTimer();
            ListUpdate();
        }

        /// <summary>
        /// Reports only rewarded ads started at the world market update place; all other places are
        /// ignored.
        /// </summary>
        public void AdsWatchStarted(ADsManager.PlaceType place)
        {
            if (place == ADsManager.PlaceType.WorldMarketUpdate)
            {
                AnalyticManager.SendEvent(AnalyticEventTable.ad_start,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.is_optional.ToString(), true),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.ad_type.ToString(), IronSourceAdUnits.REWARDED_VIDEO.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), place.ToString()));
            }
        }

        public void AdsWatchedEnded(ADsManager.PlaceType place)
        {
            if (place == ADsManager.PlaceType.WorldMarketUpdate)
            {
                // Finishing an ad at this place blocks the market and asks the server for the
                // ad-paid update, which returns through BoostUpdateWatchAdsServerAnswer.
                MakeBlock(true);
                BoostUpdateWatchAdsServerQuery();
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

        private void MakeUpdateTimer()
        {
            if (UpdateTimer != null)
            {
                UpdateTimer();
            }
        }

        #region ServerQueries

        private void ListUpdateServerQuery()
        {
            MarketMessage_Proto message = new MarketMessage_Proto { Function = MarketFunction.MARKET_LIST };
            UnityEngine.Debug.Log("Start send message MARKET_LIST");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MARKET, message);
        }

        private void BoostUpdateServerQuery()
        {
            MarketMessage_Proto message = new MarketMessage_Proto { Function = MarketFunction.MARKET_BOOST_UPDATE };
            UnityEngine.Debug.Log("Start send message MARKET_BOOST_UPDATE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MARKET, message);
        }

        private void BoostUpdateWatchAdsServerQuery()
        {
            MarketMessage_Proto message = new MarketMessage_Proto { Function = MarketFunction.MARKET_WATCH_ADS_UPDATE };
            UnityEngine.Debug.Log("Start send message MARKET_WATCH_ADS_UPDATE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.MARKET, message);
        }

        #endregion
    }
}
