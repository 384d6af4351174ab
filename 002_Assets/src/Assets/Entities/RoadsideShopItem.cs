/*
 * Keeps the client-side model of a roadside shop: its cells, id and position, plus one advertising
 * cooldown for the whole shop that a timer watches. Each player action is a round trip. A public
 * method may first spend resources through RequirementsManager. It then blocks the affected cell
 * or menus and sends a RoadSideShopMessage_Proto on the ROADSIDE_SHOP module. A matching
 * ...ServerAnswer method later updates the cell, sends an economy analytics event where relevant,
 * raises an event for the views and lifts the block. Prices, timings and the level gate come from
 * the RoadsideShopType in admin data, which is read again on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets;
using Assets.Entities;

namespace Assets.Entities
{
    public class RoadsideShopItem : Item
    {
        #region Actions
        /// <summary>
        /// Every event is raised only after a null check, so none of them needs a subscriber. Most
        /// are raised from the server-answer methods; DropRequirements, UpdateDialog and BlockCell
        /// go through the Make... helpers near the end of the class.
        /// </summary>
        public event Action<RoadsideShopCellItem> OnItemAdvertised;
        public event Action<RoadsideShopCellItem> OnAdditionalCellBought;
        /// <summary>
        /// Raised with true just before an advertise or accelerate query is sent, and with false
        /// when the answer arrives, so the settings and sale menus stay locked while the request is
        /// in flight.
        /// </summary>
        public event Action<bool> OnBlockSettingsAndSaleMenues;
        public event Action<RoadsideShopCellItem, Requirement> OnItemBoughtFromFriend;
        public event Action<RoadsideShopCellItem> CellHasBeenBought;
        public event Action<int, List<Requirement>> DropRequirements;
        public event Action<RoadsideShopCellItem, int> OnCoinsCollected;
        public event Action<RoadsideShopCellItem> OnCellSellBegan; 
        public event Action UpdateDialog;
        public event Action<bool> BlockCell;
        #endregion

        #region Properties

        /// <summary>
        /// Filled from the proto in the constructor and extended only by BuyAdditionalCell(int).
        /// Server answers locate cells by Id with Find, not by list position.
        /// </summary>
        public List<RoadsideShopCellItem> Cells { get; set; }

        /// <summary>
        /// True for as long as the shop-wide cooldown started at StartTimeBetweenAds has time left;
        /// a cell can't be advertised again until then.
        /// </summary>
        public bool MustCooldownToAvertiseSomething
        {
            get { return TimeLeftToCooldownAdvert > 0; }
        }

        public int TimeLeftToCooldownAdvert
        {
            get
            {
                // Recomputed on every read from StartTimeBetweenAds and the type's TimeBetweenAds,
                // never cached, so it reflects the current time whenever the UI asks.
                return TimeUtils.CalculateTimeToFinish(StartTimeBetweenAds, RoadsideShopType.TimeBetweenAds);
            }
        }

        public Vector3 Position { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Written only by the constructor, AdvertiseItemServerAnswer and
        /// AccelerateAdvertiseCooldownServerAnswer, and each write is followed by
        /// CalcAdvertCooldownTimer.
        /// </summary>
        public int StartTimeBetweenAds { get; private set; }

        public bool HasUnclaimedBoughtCells
        {
            get
            {
                bool result = false;
                // The loop condition stops at the first SOLD cell. An empty Cells list gives
                // false.
                for (int i = 0; i < Cells.Count && result == false; result |= (Cells[i].State == RoadsideShopCellState.SOLD), i++);

                return result;
            }
        }

        public RoadsideShopType RoadsideShopType
        {
            // Every shop item shares the single type stored in admin data, and it is fetched again
            // on each read.
            get { return Toolbox.Instance.AdminData.RoadsideShopType; }
        }

        public int CostCell
        {
            // The price rises linearly with each cell bought beyond the free ones. For example,
            // with CostOneCell.Count 10, 4 cells and CountFreeCells 3, the result is 10 * (4 - 3 +
            // 1) = 20.
            get { return RoadsideShopType.CostOneCell.Count * (Cells.Count - RoadsideShopType.CountFreeCells + 1); }
        }
        #endregion

        public bool IsAvaliableOnThisLevel
        {
            get
            {
                // Inclusive check: with LevelAvaliable 5, a player at level 5 already qualifies.
                bool result = RoadsideShopType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;

                return result;
            }
        }

        public RoadsideShopController GetController()
        {
            // A new controller is built on each call, wired to this item and the current scene
            // controller.
            RoadsideShopController controller = new RoadsideShopController(this, Toolbox.Instance.SceneController);

            return controller;
        }

        #region Server-Client API
        /// <summary>
        /// Holds the one listener registered with TimerDispatcher for the running cooldown, or null
        /// when none is running; CalcAdvertCooldownTimer removes any old listener before adding a
        /// new one.
        /// </summary>
        private TimerListener _advCooldownTimer;

        public RoadsideShopItem(RoadsideShopItem_Proto roadsideShopItem)
        {
            // A null proto is replaced by a default one, which lets the shop be built from
            // whatever defaults the proto type provides.
            if (roadsideShopItem == null)
            {
                roadsideShopItem = new RoadsideShopItem_Proto();
            }

            Cells = new List<RoadsideShopCellItem>();
            for (int i = 0; i < roadsideShopItem.Cells.Count; i++)
            {
                Cells.Add(new RoadsideShopCellItem(roadsideShopItem.Cells[i]));
            }

            Id = roadsideShopItem.Id;
            Position = new Vector3(roadsideShopItem.Position);
            StartTimeBetweenAds = roadsideShopItem.StartTimeBetweenAds;
            
            // If a cooldown is still running when the shop is loaded, this arms the timer that
            // will refresh the dialog when it ends.
            CalcAdvertCooldownTimer();
        }

        public void BuyAdditionalCell()
        {
            // The cost is CostCell in the resource type of CostOneCell. The block and the query
            // happen only inside the callback handed to Spend, so no message goes out unless that
            // callback runs.
            Toolbox.Instance.RequirementsManager.Spend(new Entities.Requirement(RoadsideShopType.CostOneCell.ResourceType, CostCell),
                null,
                () =>
                {
                    // Kind of optimistic block, after failed answer we need to remove it 
                    MakeBlockBuyCell(true);

                    // The block set just before this is lifted in BuyAdditionalCell(int), the
                    // handler that adds the new cell.
                    BuyCellServerQuery();
                },
                null);
        }

        public void BuyAdditionalCell(int cellId)
        {
            int hardCurrency;
            int softCurrency;
            // This runs before Cells.Add, so CostCell still equals the price that was just paid
            // and not the price of the next cell.
            string[] resourcesSummary = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>()
                                                                            {
                                                                                new KeyValuePair<string, int>(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.Name, -CostCell)
                                                                            }, out hardCurrency, out softCurrency);

            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                                     new[]
                                     {
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.AdditionalCellBought.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.AdditionalCellBought_RoadsideShop.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourcesSummary),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Roadside Shop")
                                     });

            // The new cell starts EMPTY with no item or price, under the id taken from the
            // argument.
            RoadsideShopCell_Proto cell = new RoadsideShopCell_Proto
            {
                State = RoadsideShopCellState.EMPTY,
                CostOfItem = null,
                Item = null,
                Id = cellId
            };

            RoadsideShopCellItem cellToUnlock = new RoadsideShopCellItem(cell);
            Cells.Add(cellToUnlock);

            // Views get the new cell object itself, so they can bind to it directly.
            if (OnAdditionalCellBought != null)
            {
                OnAdditionalCellBought(cellToUnlock);
            }

            // Releases the buy-cell block that BuyAdditionalCell() set before it sent the query.
            MakeBlockBuyCell(false);
        }

        public void SellItem(Requirement resourceRequirement, int countOfMoney, RoadsideShopCellItem cellItem, bool advertiseCell = false)
        {
            // The item to sell is taken from the player's resources. The cell is changed only in
            // the callback given to Spend.
            Toolbox.Instance.RequirementsManager.Spend(new Entities.Requirement(resourceRequirement.ResourceType,
                                                                                resourceRequirement.Count),
                                                       null,
                                                       () =>
                                                       {
                                                            // The cell is filled locally before the server
                                                            // replies: the item, a price in the coins resource
                                                            // of countOfMoney, and the FULL state.
                                                            cellItem.Item = resourceRequirement;
                                                            cellItem.CostOfItem = new Entities.Requirement(new Requirement_Proto
                                                            {
                                                                Type = RequirementType.RESOURCE,
                                                                Element = Toolbox.Instance.AdminData.ResourceTypes.CoinsType.Id,
                                                                Count = countOfMoney
                                                            });
                                                            cellItem.State = RoadsideShopCellState.FULL;

                                                            // The sell message goes out before any advertise
                                                            // message, and TryToAdvertise is checked only after
                                                            // the cell fields above are set.
                                                            SellItemServerQuery(resourceRequirement, cellItem.CostOfItem, cellItem.Id);

                                                            // Try to advertise item right after push it up
                                                            if (advertiseCell)
                                                            {
                                                                TryToAdvertise(cellItem);
                                                            }

                                                            // The cell stays blocked until SellItemServerAnswer
                                                            // lifts the block.
                                                            cellItem.MakeBlock(true);
                                                       },
                                                       null);
        }

        public void SellItemServerAnswer(int cellId)
        {
            // The cell is looked up by the id the server sends back, then its block is lifted and
            // the tutorial step is confirmed.
            RoadsideShopCellItem cellItem = Cells.Find(x => x.Id == cellId);

            // Notify window about event
            if (OnCellSellBegan != null)
            {
                OnCellSellBegan(cellItem);
            }

            MakeDialogUpdate();

            cellItem.MakeBlock(false);
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_RoadsideshopSellItem);
        }

        public bool TryToAdvertise(RoadsideShopCellItem cell)
        {
            // When the cell can't be advertised now, the method returns false and sends nothing.
            // When it can, both the cell and the menus stay blocked until
            // AdvertiseItemServerAnswer.
            if (cell.CanAdvertiseRightNow)
            {
                cell.MakeBlock(true);

                if (OnBlockSettingsAndSaleMenues != null)
                {
                    OnBlockSettingsAndSaleMenues(true);
                }

                AdvertiseCellServerQuery(cell);

                return true;
            }

            return false;
        }

        public void AdvertiseItemServerAnswer(int itemId, int advertiseStartTime)
        {
            // The server's start time becomes the new start of the shop-wide cooldown, and it also
            // becomes this cell's advertising start.
            StartTimeBetweenAds = advertiseStartTime;
            CalcAdvertCooldownTimer();

            RoadsideShopCellItem cell = Cells.Find(cell1 => cell1.Id == itemId);
            // The cooldown and the dialog update apply whether or not the id matches a cell. The
            // cell fields, the unblock and both events run only when it does.
            if (cell != null)
            {
                cell.StartTimeForAdvertise = advertiseStartTime;

                cell.MakeBlock(false);

                if (OnItemAdvertised != null)
                {
                    OnItemAdvertised(cell);
                }

                if (OnBlockSettingsAndSaleMenues != null)
                {
                    OnBlockSettingsAndSaleMenues(false);
                }
            }

            MakeDialogUpdate();
        }

        public void AccelerateAdvertiseCooldown()
        {
            // The remaining wait is priced in crystals by CalculateBoostCost. When that cost is
            // zero or less, nothing is spent, blocked or sent.
            int mustWaitTime = TimeUtils.CalculateTimeToFinish(StartTimeBetweenAds, RoadsideShopType.TimeBetweenAds);
            int cristallCost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(mustWaitTime);
            if (cristallCost > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(new Entities.Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, cristallCost),
                                                           null,
                                                           () =>
                                                               {
                                                                   if (OnBlockSettingsAndSaleMenues != null)
                                                                   {
                                                                       OnBlockSettingsAndSaleMenues(true);
                                                                   }

                                                                   AdvertiseAccelerateServerQuery();
                                                               },
                                                           null);
            }
        }

        public void AccelerateAdvertiseCooldownServerAnswer(int newTimeStamp)
        {
            // This is read before StartTimeBetweenAds is overwritten, so the analytics event
            // records the wait that the boost skipped.
            int mustWaitTime = TimeUtils.CalculateTimeToFinish(StartTimeBetweenAds, RoadsideShopType.TimeBetweenAds);

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_RoadsideShopAdvertisiment,
                                                   mustWaitTime, "Roadside Shop");

            StartTimeBetweenAds = newTimeStamp;

            // When the new timestamp leaves no time to wait, the old listener is removed and none
            // is added.
            CalcAdvertCooldownTimer();

            if (OnBlockSettingsAndSaleMenues != null)
            {
                OnBlockSettingsAndSaleMenues(false);
            }

            MakeDialogUpdate();
        }

        public void CancelItemSelling(RoadsideShopCellItem currentCell)
        {
            // The cell stays blocked until CancelItemSellingServerAnswer runs.
            currentCell.MakeBlock(true);

            CancelItemSellingServerQuery(currentCell.Id);
        }

        public void CancelItemSellingServerAnswer(int cellId)
        {
            RoadsideShopCellItem cellItem = Cells.Find(x => x.Id == cellId);

            int hardCurrency;
            int softCurrency;
            // The return fee is recorded as a loss and the item count as a gain. This has to
            // happen before the cell is cleared below, because it reads cellItem.Item.
            string[] resourcesSummary = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>()
                                                                            {
                                                                                new KeyValuePair<string, int>(RoadsideShopType.CostReturnResources.GetName(), -RoadsideShopType.CostReturnResources.Count),
                                                                                new KeyValuePair<string, int>(cellItem.Item.GetName(), (int)cellItem.Item.Count)
                                                                            }, out hardCurrency, out softCurrency);

            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                                     new[]
                                     {
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.RoadsideShopAction.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.RoadsideShopItemReject.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourcesSummary),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Roadside Shop")
                                     });

            // The CostOfItem object is kept and only its count is zeroed. A StartTimeForAdvertise
            // of -1 marks the cell as not advertised.
            cellItem.Item = null;
            cellItem.CostOfItem.Count = 0;
            cellItem.State = RoadsideShopCellState.EMPTY;
            cellItem.StartTimeForAdvertise = -1;

            cellItem.MakeBlock(false);

            MakeDialogUpdate();
        }

        public void CollectCoins(RoadsideShopCellItem currentCell)
        {
            // The cell is blocked until CollectCoinsServerAnswer runs.
            CollectCoinsServerQuery(currentCell.Id);

            currentCell.MakeBlock(true);
        }

        public void CollectCoinsServerAnswer(int cellId)
        {
            RoadsideShopCellItem cellItem = Cells.Find(x => x.Id == cellId);

            // Achievement progress counts the units sold, that is Item.Count, not the coins
            // earned.
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_SellInRoadsideshop, (int)cellItem.Item.Count);

            int hardCurrency;
            int softCurrency;
            string[] resourcesSummary = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>()
                                                                            {
                                                                                new KeyValuePair<string, int>(cellItem.Item.GetName(), -(int)cellItem.Item.Count),
                                                                                new KeyValuePair<string, int>(cellItem.CostOfItem.GetName(), (int)cellItem.CostOfItem.Count)
                                                                            }, out hardCurrency, out softCurrency);

            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                                     new[]
                                     {
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.RoadsideShopAction.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.RoadsideShopItemSold.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourcesSummary),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Roadside Shop")
                                     });

            //  Notify controller
            if (OnCoinsCollected != null)
            {
                // The controller receives the coin amount from CostOfItem.Count.
                OnCoinsCollected(cellItem, (int)cellItem.CostOfItem.Count);
            }

            // This clears only the buyer data loaded for display; the item, price and state are
            // not changed here.
            cellItem.LoadedBuyerData = null;

            cellItem.MakeBlock(false);

            MakeDialogUpdate();
        }

        public void BuyItem(RoadsideShopCellItem cellItem)
        {
            // Nothing happens outside friend mode, or when the item would not fit in the buyer's
            // storage.
            if (Toolbox.Instance.isFriendModeActive)
            {
                if (Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(new List<Entities.Requirement>() {cellItem.Item}, false))
                {
                    // The buyer pays the cell's price, then the cell is blocked until
                    // BuyFriendItemServerAnswer runs.
                    Toolbox.Instance.RequirementsManager.Spend(cellItem.CostOfItem, null,
                                                               () =>
                                                                   {
                                                                       cellItem.MakeBlock(true);

                                                                       // Bot shops use a separate message function. Both
                                                                       // messages carry the current player's id.
                                                                       if (!Toolbox.Instance.isBotFriendModeActive)
                                                                       {
                                                                           BuyItemFromFriendServerQuery(cellItem, Toolbox.Instance.DynamicData.PlayerData.Id);
                                                                       }
                                                                       else
                                                                       {
                                                                           BuyItemFromBotServerQuery(cellItem, Toolbox.Instance.DynamicData.PlayerData.Id);
                                                                       }
                                                                   },
                                                                () =>
                                                                    {
                                                                        // This second callback calls BuyItem again with the
                                                                        // same cell, so the friend-mode and storage checks
                                                                        // run again.
                                                                        BuyItem(cellItem);
                                                                    });
                }
            }
        }

        public void BuyFriendItemServerAnswer(int cellId)
        {
            RoadsideShopCellItem cellItem = Cells.Find(x => x.Id == cellId);
            
            int hardCurrency;
            int softCurrency;
            // Recorded from the buyer's side: coins are spent and the item is gained.
            string[] resourcesSummary = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>()
                                                                            {
                                                                                new KeyValuePair<string, int>(cellItem.CostOfItem.GetName(), -(int)cellItem.CostOfItem.Count),
                                                                                new KeyValuePair<string, int>(cellItem.Item.GetName(), (int)cellItem.Item.Count)
                                                                            }, out hardCurrency, out softCurrency);

            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                                     new[]
                                     {
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.RoadsideShopAction.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.RoadsideShopItemBought.ToString()),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrency),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourcesSummary),
                                            new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Roadside Shop")
                                     });

            // The cell is marked SOLD, and the current player becomes the buyer.
            cellItem.State = RoadsideShopCellState.SOLD;
            cellItem.BuyerId = Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem().Id;

            // The bought item is handed to DropRequirements subscribers under this cell id.
            MakeDropRequirements(cellId, new List<Entities.Requirement>() { cellItem.Item});
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_BuyInRoadsideshop, (int)cellItem.Item.Count);


            if (OnItemBoughtFromFriend != null)
            {
                OnItemBoughtFromFriend(cellItem, cellItem.Item);
            }

            cellItem.MakeBlock(false);
        }

        public void BuyBotItemServerAnswer(int cellId)
        {
            // A purchase from a bot shop is settled the same way as one from a friend's shop.
            BuyFriendItemServerAnswer(cellId);
        }
        #endregion

        #region Server Queries
        /// <summary>
        /// Each query below builds a RoadSideShopMessage_Proto with one function code and sends it
        /// on the ROADSIDE_SHOP module. This one also sends the resource type id and count of both
        /// the item and its price.
        /// </summary>
        private void SellItemServerQuery(Entities.Requirement itemRequirement, Entities.Requirement costRequirement, int cellId)
        {
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto()
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_TO_SELL,
                                                        ResourceToSell = new Requirement_Proto
                                                                            {
                                                                                Type = RequirementType.RESOURCE,
                                                                                Element = itemRequirement.ResourceType.Id,
                                                                                Count = itemRequirement.Count
                                                                            },

                                                        Cost = new Requirement_Proto
                                                                {
                                                                    Type = RequirementType.RESOURCE,
                                                                    Element = costRequirement.ResourceType.Id,
                                                                    Count = costRequirement.Count
                                                                },

                                                        CellId = cellId
                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDESHOP ITEM PUSHED FOR SELLING");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void CancelItemSellingServerQuery(int cellId)
        {
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto()
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_CANCEL_SELL,
                                                        CellId = cellId
                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDESHOP ITEM CANCELED SELLING");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void CollectCoinsServerQuery(int cellId)
        {
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto()
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_COLLECT_COINS,
                                                        CellId = cellId
                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDESHOP COLLECTED COINS");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void BuyCellServerQuery()
        {
            // Only the function code is sent. The new cell's id arrives later as the argument of
            // BuyAdditionalCell(int).
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_BUY_CELL
                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDESHOP BOUGHT NEW CELL");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void BuyItemFromFriendServerQuery(RoadsideShopCellItem cellToFree, string friendId)
        {
            // FriendId is filled with whatever the caller passes; BuyItem passes the current
            // player's id.
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto()
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_BUY_ITEM,
                                                        CellId = cellToFree.Id,
                                                        FriendId = friendId
                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDESHOP BUYED FRIEND'S ITEM");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void BuyItemFromBotServerQuery(RoadsideShopCellItem cellToFree, string friendId)
        {
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto
            {
                Function = RoadSideShopFunction.ROADSIDE_SHOP_BUY_ITEM_OF_BOT,
                CellId = cellToFree.Id,
                FriendId = friendId
            };

            UnityEngine.Debug.Log("Start send message ROADSIDESHOP BUYED FRIEND'S ITEM");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void AdvertiseCellServerQuery(RoadsideShopCellItem cellToAdvertise)
        {
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto()
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_ADVERTISED_CELL,
                                                        CellId = cellToAdvertise.Id
                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDE_SHOP_ADVERTISED_CELL");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        private void AdvertiseAccelerateServerQuery()
        {
            RoadSideShopMessage_Proto message = new RoadSideShopMessage_Proto()
                                                    {
                                                        Function = RoadSideShopFunction.ROADSIDE_SHOP_ADVERTISING_ACCELERATE

                                                    };

            UnityEngine.Debug.Log("Start send message ROADSIDE_SHOP_ADVERTISING_ACCELERATE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ROADSIDE_SHOP, message);
        }

        public void SomeItemHasBeenBoughtServerAnswer(int cellId, string internalBuyerId)
        {
            // The cell is looked up in the shop stored at
            // Toolbox.Instance.DynamicData.RoadsideShopItem, not in this instance's Cells, but the
            // CellHasBeenBought event is raised on this instance.
            List<RoadsideShopCellItem> additionalCellItems = Toolbox.Instance.DynamicData.RoadsideShopItem.Cells;

            RoadsideShopCellItem cellToSet = additionalCellItems.Find(x => x.Id == cellId);

            if (cellToSet != null)
            {

                cellToSet.State = RoadsideShopCellState.SOLD;
                // The buyer is stored as an internal user id built from the string the server
                // sent.
                cellToSet.BuyerId = new UserId_Proto
                                        {
                                            Type = UserIdType.USER_INTERNAL_ID,
                                            Value = internalBuyerId
                                        };
                if (CellHasBeenBought != null)
                {
                    CellHasBeenBought(cellToSet);
                }
            }
            else
            {
                // An unknown cell id only produces a debug message; no state changes.
                SystemInformationController.Debug("Buyed unexisted roadsideshop cell!", false);
            }
        }

        #endregion


        /// <summary>
        /// The three helpers below raise their events only when there are subscribers.
        /// </summary>
        public void MakeDialogUpdate()
        {
            if (UpdateDialog != null)
            {
                UpdateDialog();
            }
        }

        public void MakeDropRequirements(int cellId, List<Entities.Requirement> requirementsToDrop)
        {
            if (DropRequirements != null)
            {
                DropRequirements(cellId, requirementsToDrop);
            }
        }

        public void MakeBlockBuyCell(bool shouldBeBlocked)
        {
            if (BlockCell != null)
            {
                BlockCell(shouldBeBlocked);
            }
        }

        private void HandleOnCooldownTimerFinished()
        {
            // When the cooldown ends, the listener is removed and the field cleared so
            // CalcAdvertCooldownTimer can start fresh; the dialog is refreshed so it shows that
            // advertising is possible again.
            if (_advCooldownTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_advCooldownTimer);
            }

            _advCooldownTimer = null;
            
            MakeDialogUpdate();
        }

        private void CalcAdvertCooldownTimer()
        {
            // Any existing listener is removed first, so there is never more than one cooldown
            // timer per shop.
            if (_advCooldownTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_advCooldownTimer);
                _advCooldownTimer = null;
            }

            int timeLeft = TimeLeftToCooldownAdvert;

            // A timer is added only while the cooldown has time left; with no time left, the field
            // stays null.
            if (timeLeft > 0)
            {
                _advCooldownTimer = TimerDispatcher.Instance.AddListner(timeLeft, HandleOnCooldownTimerFinished);
            }
        }
    }
}
