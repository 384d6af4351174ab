using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Trade and order jobs (roadside shop G1-G5, world market G6, order board G7-G8, stall G9-G11),
    // through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class TradeJobsTests
    {
        readonly GameSession _game;

        public TradeJobsTests(GameSession game)
        {
            _game = game;
            // What a failed test may have left open.
            CloseDialogs();
        }

        Toolbox Toolbox
        {
            get { return _game.Toolbox; }
        }

        RoadsideShopItem Shop
        {
            get { return Toolbox.DynamicData.RoadsideShopItem; }
        }

        long Owned(ResourceType type)
        {
            return Toolbox.PlayerObserverData.ResourceItems.Find(type).Count;
        }

        ResourceType Resource(string name)
        {
            return Toolbox.AdminData.ResourceTypes.Rows.Values.First(r => r.Name == name);
        }

        void Click(Component control)
        {
            control.gameObject.SendMessage("OnClick");
            _game.Wait(0.2f);
        }

        // The shop's dialog as a tap on the shop opens it, and the view of one of its cells.
        RoadsideShopDialogView OpenShop()
        {
            (Item.FindExistingController(Shop) as RoadsideShopController).Interact(null);
            _game.Wait(0.5f);
            return Object.FindObjectOfType<RoadsideShopDialogView>();
        }

        static RoadsideShopCellView CellView(RoadsideShopDialogView view, RoadsideShopCellItem cell)
        {
            return view.ResourceGrid.GetComponentsInChildren<RoadsideShopCellDropContainer>()
                .First(c => c.CellItem == cell).GetComponent<RoadsideShopCellView>();
        }

        void CloseDialogs()
        {
            Toolbox.UserInterfacesManager.CloseAll();
            _game.Wait(1);
        }

        // G1: an empty cell clicked, the first goods of the silo picked, one of them sent to sale
        // (the advert switch turned off).
        [Fact]
        public void PuttingGoodsOnSaleSpendsThemAndFillsTheCell()
        {
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.EMPTY);
            var view = OpenShop();

            Click(CellView(view, cell).EmptyCell.Button);
            Click(view.PopUpPanel.SiloGrid.GetComponentInChildren<BarnStockGridItem>().GetComponent<UIButton>());
            var goods = Resource(view.PopUpPanel.SalePanel.Title.text);
            var before = Owned(goods);
            if (view.PopUpPanel.SalePanel.AdvertSwitcher.GetState())
            {
                Click(view.PopUpPanel.SalePanel.AdvertSwitcher.transform.Find("_tumblerButton"));
            }
            Click(view.PopUpPanel.SalePanel.SendButton);
            _game.RunUntil(() => cell.State == RoadsideShopCellState.FULL && !cell.IsBlocked, 20);

            Assert.Equal(goods, cell.Item.ResourceType);
            Assert.Equal(before - 1, Owned(goods));
            CloseDialogs();
        }

        // G1: more than the stock holds is refused with the not-enough-resources dialog.
        [Fact]
        public void SellingMoreThanTheStockHoldsShowsTheNotEnoughResourcesDialog()
        {
            var apple = Resource("Apple");
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.EMPTY);

            Shop.SellItem(new Requirement(apple, (int)Owned(apple) + 1), 5, cell);
            _game.Wait(0.5f);

            Assert.True(Toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NotEnoughResourcesDialogController)));
            Assert.Equal(RoadsideShopCellState.EMPTY, cell.State);
            CloseDialogs();
        }

        // G2: a cell on sale cleaned: the return is paid, the cell is empty and its goods come back.
        [Fact]
        public void CancellingASaleEmptiesTheCellAndGivesTheGoodsBack()
        {
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.FULL);
            var goods = cell.Item.ResourceType;
            var count = cell.Item.Count;
            var before = Owned(goods);
            var view = OpenShop();

            Click(CellView(view, cell).FullCell.Button);
            Click(view.SettingsPanel.CleanButton);
            _game.RunUntil(() => cell.State == RoadsideShopCellState.EMPTY && !cell.IsBlocked && Owned(goods) == before + count, 20);
            CloseDialogs();
        }

        // G2: a sold cell clicked: its coins drop into the player's purse, the cell is empty again.
        [Fact]
        public void CollectingASoldCellGivesItsCoins()
        {
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.SOLD);
            var price = cell.CostOfItem.Count;
            var before = Owned(coins);
            var view = OpenShop();

            Click(CellView(view, cell).RewardCell.Button);
            _game.RunUntil(() => cell.State == RoadsideShopCellState.EMPTY && Owned(coins) == before + price, 20);
            CloseDialogs();
        }

        // G5 (the seller's side), G2: goods put on sale are bought by the neighbour after the seconds
        // the server's settings give (the server's push): the cell shows them sold to him; a click on
        // it collects its coins and empties it.
        [Fact]
        public void TheNeighbourBuysGoodsOnSaleAndTheirCoinsAreCollected()
        {
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.EMPTY);
            _game.Server.Settings.NeighbourActsAfterSeconds = 1;
            try
            {
                Shop.SellItem(new Requirement(Resource("Apple"), 1), 5, cell);
                _game.RunUntil(() => cell.State == RoadsideShopCellState.SOLD, 20);
            }
            finally
            {
                _game.Server.Settings.NeighbourActsAfterSeconds = 0;
            }
            Assert.Equal("2", cell.BuyerId.Value);

            var before = Owned(coins);
            var view = OpenShop();
            Click(CellView(view, cell).RewardCell.Button);
            _game.RunUntil(() => cell.State == RoadsideShopCellState.EMPTY && Owned(coins) == before + 5, 20);
            CloseDialogs();
        }

        // G3: the advert medal dropped on a cell on sale: the cell is advertised and the next advert
        // waits out the cooldown; the cooldown bought off with crystals (speed-up button, confirmed).
        [Fact]
        public void AdvertisingACellOnSaleStartsTheAdvertCooldown()
        {
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.FULL);
            if (!Shop.MustCooldownToAvertiseSomething)
            {
                Assert.True(Shop.TryToAdvertise(cell));
                _game.RunUntil(() => cell.IsAdvertising && !cell.IsBlocked, 20);
            }
            Assert.True(Shop.MustCooldownToAvertiseSomething);

            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var before = Owned(crystals);
            var cost = Toolbox.AdminData.GameConstant.CalculateBoostCost(Shop.TimeLeftToCooldownAdvert);
            var view = OpenShop();
            Click(view.SpeedUpNextAdvButton.transform.Find("_button"));
            Click(view.SpeedUpNextAdvButton.transform.Find("_button"));
            _game.RunUntil(() => !Shop.MustCooldownToAvertiseSomething, 20);

            Assert.Equal(before - cost, Owned(crystals));
            CloseDialogs();
        }

        // G4: the extra cell bought for crystals, with the id the server hands out.
        [Fact]
        public void BuyingAnExtraCellSpendsCrystalsAndAddsAnEmptyCell()
        {
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var before = Owned(crystals);
            var cost = Shop.CostCell;
            var cells = Shop.Cells.Count;
            var view = OpenShop();

            Click(view.ResourceGrid.GetComponentsInChildren<RoadsideShopCellView>().First(c => c.BuyCell.activeSelf).BuyCell.transform.Find("_button"));
            _game.RunUntil(() => Shop.Cells.Count == cells + 1, 20);

            Assert.Equal(RoadsideShopCellState.EMPTY, Shop.Cells.Last().State);
            Assert.Equal(before - cost, Owned(crystals));
            CloseDialogs();
        }

        // The order board's dialog as a tap on the board opens it, with the cell selected as a click
        // on its tile selects it. Cells 1 and 2 ask for carrots and for more flour than the stock
        // holds; cell 3 is the one turned down.
        OrderTreeDialogView OpenOrders(OrderCellItem cell)
        {
            (Item.FindExistingController(Toolbox.DynamicData.OrderTreeItem) as OrderTreeSceneController).Interact(null);
            _game.Wait(0.5f);
            Toolbox.DynamicData.OrderCellItems.MakeSelect(cell.Id);
            _game.Wait(0.2f);
            return Object.FindObjectOfType<OrderTreeDialogView>();
        }

        OrderCellItem OrderCell(string goods)
        {
            return Toolbox.DynamicData.OrderCellItems.Rows.Values.First(c => c.Order.TollToComplete[0].ResourceType.Name == goods);
        }

        // G7: an order done: its goods spent, its coins given, a new order in its cell.
        [Fact]
        public void CompletingAnOrderSpendsItsGoodsAndGivesItsReward()
        {
            var cell = OrderCell("Carrot");
            var order = cell.Order;
            var toll = order.TollToComplete[0];
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var goodsBefore = Owned(toll.ResourceType);
            var coinsBefore = Owned(coins);
            var view = OpenOrders(cell);

            Click(view.AcceptButton);
            _game.RunUntil(() => cell.OrderId != order.Id && Owned(coins) == coinsBefore + order.CoinsRewardPart.Count, 20);
            _game.Wait(1); // the old order's tile flies away and the dialog closes

            Assert.Equal(goodsBefore - toll.Count, Owned(toll.ResourceType));
            Assert.False(cell.IsBlocked);
            CloseDialogs();
        }

        // G7: the dialog opened again (it showed another order before) lists the selected order's
        // requirements only; an order the stock can't fill is refused with the not-enough-resources dialog.
        [Fact]
        public void CompletingAnOrderWithoutItsGoodsShowsTheNotEnoughResourcesDialog()
        {
            var cell = OrderCell("Flour");
            var order = cell.Order;
            OpenOrders(OrderCell("Carrot"));
            CloseDialogs();
            var view = OpenOrders(cell);
            Assert.Equal(order.TollToComplete.Select(t => Owned(t.ResourceType) + "/" + t.Count),
                view.RequirementGrid.GetComponentsInChildren<OrderRequirementView>().Select(r => r.Amount.text));

            Click(view.AcceptButton);

            Assert.True(Toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NotEnoughResourcesDialogController)));
            Assert.Equal(order.Id, cell.OrderId);
            CloseDialogs();
        }

        // G7: a requirement of the order selected after the board opened, pressed, shows one tooltip.
        [Fact]
        public void PressingARequirementShowsOneTooltip()
        {
            var view = OpenOrders(OrderCell("Flour"));
            var requirement = view.RequirementGrid.GetComponentsInChildren<TooltipParentObject>().First();
            var tooltips = Object.FindObjectsOfType<TooltipView>().Length;

            requirement.gameObject.SendMessage("OnPress", true);
            _game.Wait(0.2f);

            Assert.Equal(tooltips + 1, Object.FindObjectsOfType<TooltipView>().Length);
            requirement.gameObject.SendMessage("OnPress", false);
            CloseDialogs();
        }

        // G8: an order turned down in the confirmation popup: a new order waits out the cooldown.
        [Fact]
        public void RejectingAnOrderReplacesItAndStartsTheCooldown()
        {
            var cell = Toolbox.DynamicData.OrderCellItems.Rows[3];
            var order = cell.Order;
            var view = OpenOrders(cell);

            Click(view.RejectButton);
            Click(view.DeleteOrderPopup.ConfirmRejectingButton);
            _game.RunUntil(() => cell.OrderId != order.Id && !cell.IsBlocked, 20);
            _game.Wait(1); // the old order's tile flies away, the new one comes

            Assert.True(cell.IsRejected);
            Assert.True(view.RejectedOrderStateView.activeSelf);
            CloseDialogs();
        }

        // G8: the board closed while a turned-down order is selected, then its cooldown ended: no
        // exception logged.
        [Fact]
        public void ACooldownEndedAfterTheBoardClosedLogsNoException()
        {
            var cell = Toolbox.DynamicData.OrderCellItems.Rows[3];
            if (!cell.IsRejected)
            {
                cell.Reject();
                _game.RunUntil(() => cell.IsRejected && !cell.IsBlocked, 20);
            }
            OpenOrders(cell);
            CloseDialogs();
            var since = _game.LogCount;

            cell.BoostRestoring();
            _game.RunUntil(() => !cell.IsRejected && !cell.IsBlocked, 20);
            _game.Wait(2);

            Assert.False(_game.Logged(x => x.Contains("Exception"), since));
        }

        // G8: the cooldown of a turned-down order bought off with crystals (boost button, confirmed).
        [Fact]
        public void SpeedingUpARejectedOrdersCooldownSpendsCrystals()
        {
            var cell = Toolbox.DynamicData.OrderCellItems.Rows[3];
            if (!cell.IsRejected)
            {
                cell.Reject();
                _game.RunUntil(() => cell.IsRejected && !cell.IsBlocked, 20);
            }
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var cost = Toolbox.AdminData.GameConstant.CalculateBoostCost(cell.TimeToFinish);
            var before = Owned(crystals);
            var view = OpenOrders(cell);

            Click(view.BoostButton.transform.Find("_button"));
            Click(view.BoostButton.transform.Find("_button"));
            _game.RunUntil(() => !cell.IsRejected && !cell.IsBlocked, 20);

            Assert.Equal(before - cost, Owned(crystals));
            CloseDialogs();
        }

        // G8: the cooldown of a turned-down order bought off by watching an advert.
        [Fact]
        public void WatchingAnAdvertEndsARejectedOrdersCooldown()
        {
            var cell = Toolbox.DynamicData.OrderCellItems.Rows[3];
            if (!cell.IsRejected)
            {
                cell.Reject();
                _game.RunUntil(() => cell.IsRejected && !cell.IsBlocked, 20);
            }
            var view = OpenOrders(cell);

            Click(view.ADsWatchButton);
            _game.RunUntil(() => !cell.IsRejected && !cell.IsBlocked, 20);

            Assert.True(view.AvailableOrderStateView.activeSelf);
            CloseDialogs();
        }

        // A visit to another player's farm (the server hands it), run until it stands, and the way home.
        void Visit(string id)
        {
            Toolbox.VisitFriend(new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = id }, Level = 3, Name = "Neighbour" }), Toolbox.ActionType.None);
            _game.RunUntil(() => Toolbox.ContentIsLoaded && Toolbox.isFriendModeActive && Toolbox.OverlayMainPanel != null && Toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
        }

        void GoHome()
        {
            CloseDialogs();
            Toolbox.GoHome();
            _game.RunUntil(() => Toolbox.ContentIsLoaded && Toolbox.isNormalModeActive && Toolbox.OverlayMainPanel != null && Toolbox.OverlayMainPanel.ShopPanel != null, 60);
            _game.Wait(1); // the camera takes the home farm's size
        }

        // G5: goods on sale in a friend's (or the bot's) shop bought with a click on their cell: the
        // price paid, the goods in the player's stock, the cell shown sold.
        [Theory]
        [InlineData("2")]
        [InlineData("botbot_001_001")]
        public void BuyingFromAnotherPlayersRoadsideShopPaysThePriceAndGivesTheGoods(string seller)
        {
            Visit(seller);
            Assert.Equal(seller != "2", Toolbox.isBotFriendModeActive);
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.FULL);
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var goods = cell.Item.ResourceType;
            var coinsBefore = Owned(coins);
            var goodsBefore = Owned(goods);
            var view = OpenShop();

            Click(CellView(view, cell).FullCell.Button);
            _game.RunUntil(() => cell.State == RoadsideShopCellState.SOLD && !cell.IsBlocked, 20);

            Assert.Equal(coinsBefore - cell.CostOfItem.Count, Owned(coins));
            Assert.Equal(goodsBefore + cell.Item.Count, Owned(goods));
            Assert.True(CellView(view, cell).RewardCellFriend.gameObject.activeSelf);
            Assert.Equal(1, view.ShopOwnerFriendAvatarPivot.transform.childCount);
            GoHome();
        }

        MarketDialogView OpenMarket()
        {
            (Item.FindExistingController(Toolbox.DynamicData.MarketItem) as MarketController).Interact(null);
            _game.RunUntil(() => Object.FindObjectOfType<MarketDialogView>() != null && Object.FindObjectOfType<MarketDialogView>().CellsGrid.GetComponentsInChildren<RoadsideShopCellView>().Length > 0, 20);
            return Object.FindObjectOfType<MarketDialogView>();
        }

        // G6: the market lists the other players' offers that the server hands; a click on an offer
        // visits its seller's farm.
        [Fact]
        public void TheWorldMarketListsOtherPlayersOffersAndVisitsTheSeller()
        {
            var view = OpenMarket();
            var cells = view.CellsGrid.GetComponentsInChildren<RoadsideShopCellView>();

            Assert.Equal(2, cells.Count(x => x.FullCell.gameObject.activeSelf));
            Assert.Equal("8", cells[0].FullCell.Cost.text);
            Assert.Equal("2", cells[0].FullCell.Count.text);
            Assert.False(view.EmptyStateStuff.activeSelf);

            Click(cells[0].FullCell.BackgroundForCell);
            _game.RunUntil(() => Toolbox.ContentIsLoaded && Toolbox.isFriendModeActive && Toolbox.OverlayMainPanel != null && Toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            Assert.Equal("Neighbour", Toolbox.PlayerObserverData.CurrentlyVisitingFriend.Name);
            GoHome();
        }

        // G6: the list refreshed before its time, for crystals (boost button, confirmed) or by an advert.
        [Fact]
        public void RefreshingTheWorldMarketForCrystalsOrByAnAdvertRestartsItsTimer()
        {
            var market = Toolbox.DynamicData.MarketItem;
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var view = OpenMarket();
            _game.Wait(1.5f);
            var cost = Toolbox.AdminData.GameConstant.CalculateBoostCost(market.TimeBeforeUpdate);
            var before = Owned(crystals);
            var lists = 0;
            System.Action<System.Collections.Generic.List<MarketCellItem>> listed = c => lists++;
            market.OnMarketCellsUpdated += listed;

            Click(view.BoostButton.transform.Find("_button"));
            Click(view.BoostButton.transform.Find("_button"));
            _game.RunUntil(() => !market.IsBlocked && lists > 0, 20);
            Assert.True(market.TimeBeforeUpdate >= market.MarketType.TimeBetweenUpdate - 5);
            Assert.Equal(before - cost, Owned(crystals));

            _game.Wait(1.5f);
            var listsBefore = lists;
            Click(view.BoostByAdsButton);
            _game.RunUntil(() => !market.IsBlocked && lists > listsBefore, 20);
            Assert.True(market.TimeBeforeUpdate >= market.MarketType.TimeBetweenUpdate - 5);
            Assert.Equal(before - cost, Owned(crystals));
            market.OnMarketCellsUpdated -= listed;
            CloseDialogs();
        }

        StallItem Stall
        {
            get { return Toolbox.DynamicData.StallItem; }
        }

        // The stall restored as G9 restores it, where it isn't yet, with the merchant on land.
        void RestoredStall()
        {
            if (Stall.State != StructureState.COMPLETE)
            {
                if (Stall.State == StructureState.DESTROYED)
                {
                    Stall.StartRestoring();
                    _game.RunUntil(() => Stall.State == StructureState.RESTORING && !Stall.IsBlocked, 20);
                }
                Stall.BoostRestoring();
                _game.RunUntil(() => Stall.TimeToFinishRestore <= 0 && !Stall.IsBlocked, 20);
                Stall.Restore();
                _game.RunUntil(() => Stall.State == StructureState.COMPLETE && !Stall.IsBlocked, 20);
            }
            if (!Stall.Order.MerchantIsAvailable)
            {
                Stall.StallFetchOrder();
                _game.RunUntil(() => Stall.Order.MerchantIsAvailable && !Stall.IsBlocked, 20);
            }
        }

        StallDialogView OpenStall()
        {
            _game.Host(Start.Program.Tap("SceneObjectsMainParent/Stall(Clone)"));
            _game.RunUntil(() => Object.FindObjectOfType<StallDialogView>() != null, 5);
            _game.Wait(0.5f);
            return Object.FindObjectOfType<StallDialogView>();
        }

        // A slot's cell on a shelf of the stall's dialog (the player's view or a friend's) clicked.
        void ClickSlot(StallDialogView view, string side, StallSlot slot)
        {
            var lines = new[] { Stall.Order.Line1, Stall.Order.Line2, Stall.Order.Line3 };
            var shelf = System.Array.FindIndex(lines, l => l.Any(s => s.Id == slot.Id));
            var cell = lines[shelf].FindIndex(s => s.Id == slot.Id);
            Click(view.transform.Find(side + "/_shelves" + (shelf == 0 ? "" : " (" + shelf + ")") + "/_grid/ScrollView/_grid/StallMainGridElementView" + (cell == 0 ? "" : " (" + cell + ")")));
        }

        // G9: the stall restored: its toll paid, the restoring sped up for crystals, then a tap on
        // it finishes the restoring: its reward is given and the merchant's first order comes.
        [Fact]
        public void RestoringTheStallBringsTheMerchantsFirstOrder()
        {
            if (Stall.State != StructureState.DESTROYED)
            {
                GoHome(); // the farm as the server holds it
            }
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var coinsBefore = Owned(coins);

            Stall.StartRestoring();
            _game.RunUntil(() => Stall.State == StructureState.RESTORING && !Stall.IsBlocked, 20);
            Assert.Equal(coinsBefore - Stall.StallType.TollForRestore[0].Count, Owned(coins));
            var crystalsBefore = Owned(crystals);
            var cost = Toolbox.AdminData.GameConstant.CalculateBoostCost(Stall.TimeToFinishRestore);
            Stall.BoostRestoring();
            _game.RunUntil(() => Stall.TimeToFinishRestore <= 0 && !Stall.IsBlocked, 20);
            Assert.Equal(crystalsBefore - cost, Owned(crystals));
            var reward = Stall.StallType.RewardForRestore[0];
            var rewardBefore = Owned(reward.ResourceType);
            _game.Host(Start.Program.Tap("SceneObjectsMainParent/Stall(Clone)"));
            _game.RunUntil(() => Stall.State == StructureState.COMPLETE && !Stall.IsBlocked && Owned(reward.ResourceType) == rewardBefore + reward.Count, 20);

            Assert.Equal(4, Stall.Order.Line1.Count + Stall.Order.Line2.Count + Stall.Order.Line3.Count);
            Assert.True(Stall.Order.MerchantIsAvailable);
            CloseDialogs();
        }

        // The stall's dialog with the load window of a slot that a click on its cell opens.
        StallDialogLoadCallHelpView OpenSlot(StallSlot slot)
        {
            var view = Object.FindObjectOfType<StallDialogView>() ?? OpenStall();
            ClickSlot(view, "_playerView", slot);
            return view.GetComponentInChildren<StallDialogLoadCallHelpView>();
        }

        // G10: a slot loaded with the goods it asks for: they are spent, its reward comes; help
        // called on another slot marks it; a click on the slot a friend loaded thanks him.
        [Fact]
        public void LoadingAStallSlotCallingHelpAndThankingTheHelper()
        {
            RestoredStall();
            var slot = Stall.Order.Line1.Concat(Stall.Order.Line3).First(s => !s.IsLoaded && string.IsNullOrEmpty(s.Helper) && Owned(s.Toll.ResourceType) >= s.Toll.Count);
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var goodsBefore = Owned(slot.Toll.ResourceType);
            var coinsBefore = Owned(coins);

            Click(OpenSlot(slot).transform.Find("_load"));
            _game.RunUntil(() => slot.IsLoaded && !Stall.IsBlocked && Owned(coins) == coinsBefore + slot.Reward.First(r => r.ResourceType == coins).Count, 20);
            Assert.Equal(goodsBefore - slot.Toll.Count, Owned(slot.Toll.ResourceType));

            var asked = Stall.Order.Line2[0];
            if (!asked.HelpRequested)
            {
                Click(OpenSlot(asked).transform.Find("_askForHelp"));
                _game.RunUntil(() => asked.HelpRequested && !Stall.IsBlocked, 20);
            }

            var helped = Stall.Order.GetSlot(2);
            ClickSlot(Object.FindObjectOfType<StallDialogView>(), "_playerView", helped);
            Assert.True(helped.ThankLetterSended);
            CloseDialogs();
        }

        // G10: a slot whose goods the stock lacks shows the not-enough-resources dialog.
        [Fact]
        public void LoadingAStallSlotWithoutItsGoodsShowsTheNotEnoughResourcesDialog()
        {
            RestoredStall();
            var slot = Stall.Order.Line2[0];

            Click(OpenSlot(slot).transform.Find("_load"));

            Assert.True(Toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NotEnoughResourcesDialogController)));
            Assert.False(slot.IsLoaded);
            CloseDialogs();
        }

        // G11: the merchant's stay extended for crystals, then the merchant sent away (confirmed):
        // the next order comes later; summoned now, he is back; his next order fetched.
        [Fact]
        public void ExtendingSendingAwaySummoningTheMerchantAndFetchingHisOrder()
        {
            RestoredStall();
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var view = OpenStall();
            if (!Stall.Order.DepartureTimeIncreased)
            {
                var departure = Stall.Order.OrderDepartureTime;
                var before = Owned(crystals);
                Click(view.transform.Find("_playerView/_increaseDepartureTimeButton/_button"));
                _game.RunUntil(() => Stall.Order.DepartureTimeIncreased && !Stall.IsBlocked, 20);
                Assert.Equal(departure + Stall.StallType.SecondsToDelayMerchantDeparture, Stall.Order.OrderDepartureTime);
                Assert.Equal(before - Stall.StallType.TollForIncreaseMerchantStay.Count, Owned(crystals));
            }

            Click(view.transform.Find("_playerView/_sendNowButton"));
            Click(view.transform.Find("_playerView/_confirmView/_sendButton"));
            _game.RunUntil(() => Stall.Order.OrderArrivalTime > TimeUtils.CalculateNowTime() && !Stall.IsBlocked, 20);
            CloseDialogs();

            view = OpenStall();
            Assert.True(view.transform.Find("_noMerchantView").gameObject.activeSelf);
            Click(view.transform.Find("_noMerchantView/_speedUpButton/_button"));
            _game.RunUntil(() => Stall.Order.OrderArrivalTime <= TimeUtils.CalculateNowTime() && !Stall.IsBlocked, 20);
            CloseDialogs();

            var order = Stall.Order;
            Stall.StallFetchOrder();
            _game.RunUntil(() => Stall.Order != order && !Stall.IsBlocked, 20);
        }

        CeremonyItem Ceremony
        {
            get { return Toolbox.DynamicData.CeremonyItem; }
        }

        // G12: the tea pavilion restored: its toll paid, the restoring sped up for crystals, then a
        // tap on it finishes the restoring: its reward is given and its first table comes.
        [Fact]
        public void RestoringTheTeaPavilionBringsItsFirstTable()
        {
            if (Ceremony.State != StructureState.BUILDING)
            {
                GoHome(); // the farm as the server holds it
            }
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            var coinsBefore = Owned(coins);

            Ceremony.StartRestoring();
            _game.RunUntil(() => Ceremony.State == StructureState.RESTORING && !Ceremony.IsBlocked, 20);
            Assert.Equal(coinsBefore - Ceremony.CeremonyType.TollForRestore[0].Count, Owned(coins));
            var crystalsBefore = Owned(crystals);
            var cost = Toolbox.AdminData.GameConstant.CalculateBoostCost(Ceremony.TimeToFinishRestore);
            Ceremony.BoostRestoring();
            _game.RunUntil(() => Ceremony.TimeToFinishRestore <= 0 && !Ceremony.IsBlocked, 20);
            Assert.Equal(crystalsBefore - cost, Owned(crystals));
            var reward = Ceremony.CeremonyType.RewardForRestore[0];
            var rewardBefore = Owned(reward.ResourceType);
            (Item.FindExistingController(Ceremony) as CeremonyController).Interact(null);
            _game.RunUntil(() => Ceremony.State == StructureState.COMPLETE && !Ceremony.IsBlocked && Owned(reward.ResourceType) == rewardBefore + reward.Count, 20);

            Assert.Equal(1, Ceremony.Tables.Single().CeremonyTableType.Id);
            CloseDialogs();
        }

        // The pavilion restored as G12 restores it, where it isn't yet.
        void RestoredCeremony()
        {
            if (Ceremony.State == StructureState.BUILDING)
            {
                Ceremony.StartRestoring();
                _game.RunUntil(() => Ceremony.State == StructureState.RESTORING && !Ceremony.IsBlocked, 20);
            }
            if (Ceremony.State == StructureState.RESTORING)
            {
                Ceremony.BoostRestoring();
                _game.RunUntil(() => Ceremony.TimeToFinishRestore <= 0 && !Ceremony.IsBlocked, 20);
                Ceremony.Restore();
                _game.RunUntil(() => Ceremony.State == StructureState.COMPLETE && !Ceremony.IsBlocked, 20);
            }
        }

        CeremonyTableItem Table(int type)
        {
            return Ceremony.Tables.FirstOrDefault(t => t.CeremonyTableType.Id == type);
        }

        // G13: a second table opened for its toll; its guests changed for crystals; it is served with
        // the goods its guests ask for, and they drink.
        [Fact]
        public void OpeningServingAndChangingGuestsOfCeremonyTables()
        {
            RestoredCeremony();
            var coins = Toolbox.AdminData.ResourceTypes.CoinsType;
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            if (Table(2) == null)
            {
                var before = Owned(coins);
                Ceremony.CeremonyOpenTable(2);
                _game.RunUntil(() => Table(2) != null && !Ceremony.IsBlocked, 20);
                Assert.Equal(before - Table(2).CeremonyTableType.TollForOpen[0].Count, Owned(coins));
            }

            var guests = Table(2);
            var crystalsBefore = Owned(crystals);
            Ceremony.CeremonyChangeGuestsOnTable(2);
            _game.RunUntil(() => Table(2) != guests && !Ceremony.IsBlocked, 20);
            Assert.Equal(crystalsBefore - Ceremony.CeremonyType.TollForChangeGuestsOnTable[0].Count, Owned(crystals));

            var table = Table(2);
            var toll = table.Slots[0].Toll;
            var goodsBefore = Owned(toll.ResourceType);
            Ceremony.CeremonyServeTable(2);
            _game.RunUntil(() => table.State == CeremonyTableState.CONSUMING && !Ceremony.IsBlocked, 20);
            Assert.Equal(goodsBefore - toll.Count, Owned(toll.ResourceType));
        }

        // G13: a served table's tea drinking sped up for crystals from the pavilion's dialog (the
        // consume state's boost button): the drinking is done; the collect button's reward window
        // gives its reward, and new guests come.
        [Fact]
        public void SpeedingUpATablesTeaDrinkingAndCollectingItsReward()
        {
            RestoredCeremony();
            var table = Table(1);
            var crystals = Toolbox.AdminData.ResourceTypes.CrystallsType;
            (Item.FindExistingController(Ceremony) as CeremonyController).Interact(null);
            _game.Wait(1);
            const string player = "UI Root/DialogsParent/CeremonyDialogView(Clone)#1/PlayerView";
            try
            {
                _game.Host(Start.Program.Click(player + "/_serveOrderState/_serveButton"));
                _game.RunUntil(() => table.State == CeremonyTableState.CONSUMING && !Ceremony.IsBlocked, 20);
                _game.Wait(1);
                var crystalsBefore = Owned(crystals);
                var cost = Toolbox.AdminData.GameConstant.CalculateBoostCost(table.ConsumptionTimeLeft);
                _game.Host(Start.Program.Click(player + "/_consumeState/_boostButton"));
                _game.RunUntil(() => Table(1).State == CeremonyTableState.WAITING_TO_COLLECT_REWARD && !Ceremony.IsBlocked, 20);
                Assert.True(cost > 0);
                Assert.Equal(crystalsBefore - cost, Owned(crystals));

                var done = Table(1);
                var reward = done.Reward[0];
                var rewardBefore = Owned(reward.ResourceType);
                _game.Wait(1);
                _game.Host(Start.Program.Click(player + "/_collectState/_collectButton"));
                var dialogs = Toolbox.UserInterfacesManager.OpenedDialogs;
                _game.RunUntil(() => dialogs.Any(d => d is RequirementRewardWindowDialogController), 20);
                var window = dialogs.OfType<RequirementRewardWindowDialogController>().First().GameObject.GetComponent<RequirementRewardWindowView>();
                Click(window.GetComponentInChildren<RequirementRewardDropBagBaseView>().Button);
                _game.RunUntil(() => window.CollectRewardButton.gameObject.activeInHierarchy, 20);
                Click(window.CollectRewardButton);
                _game.RunUntil(() => Table(1) != done && !Ceremony.IsBlocked && Owned(reward.ResourceType) == rewardBefore + reward.Count, 20);
                Assert.DoesNotContain(dialogs, d => d is RequirementRewardWindowDialogController);
            }
            finally
            {
                CloseDialogs();
            }
        }

        // G14: friends' help called from the ask button of a slot of a table without help (the first
        // table gets new guests where it has help): the slot shows the call, and no slot of the table
        // offers to ask again.
        [Fact]
        public void CallingHelpForACeremonyTableSlot()
        {
            RestoredCeremony();
            var table = Table(1);
            if (table.HaveAskingOrAskedHelp())
            {
                Ceremony.CeremonyChangeGuestsOnTable(1);
                _game.RunUntil(() => Table(1) != table && !Ceremony.IsBlocked, 20);
                table = Table(1);
            }
            (Item.FindExistingController(Ceremony) as CeremonyController).Interact(null);
            _game.Wait(1);
            const string order = "UI Root/DialogsParent/CeremonyDialogView(Clone)#1/PlayerView/_serveOrderState";
            try
            {
                _game.Host(Start.Program.Click(order + "/_slotHelpButtons (1)"));
                _game.RunUntil(() => table.Slots[1].HelpRequested && !Ceremony.IsBlocked, 20);
                _game.Wait(1);

                Assert.False(HostLoop.FindByPath(order + "/_slotHelpButtons").activeSelf);
            }
            finally
            {
                CloseDialogs();
            }
        }

        // G14: the restored pavilion's first table comes with a slot the neighbour helped; its thank
        // button sends him a letter: the slot comes back thanked and the button hides.
        [Fact]
        public void ThankingTheNeighbourThatHelpedACeremonyTableSlot()
        {
            if (Table(1) == null || !Table(1).Slots.Any(s => s.Helper != null && !s.ThankLetterSended))
            {
                GoHome(); // the pavilion as the server holds it, to be restored
            }
            RestoredCeremony();
            (Item.FindExistingController(Ceremony) as CeremonyController).Interact(null);
            _game.Wait(1);
            const string thank = "UI Root/DialogsParent/CeremonyDialogView(Clone)/PlayerView/_serveOrderState/_slotThankButtons (1)";
            Assert.True(HostLoop.FindByPath(thank).activeSelf);

            _game.Host(Start.Program.Click(thank));
            _game.RunUntil(() => Table(1).Slots[1].ThankLetterSended && !Ceremony.IsBlocked, 20);
            _game.Wait(1);

            Assert.Equal("Neighbour", Table(1).Slots[1].Helper.Name);
            Assert.False(HostLoop.FindByPath(thank).activeSelf);
            CloseDialogs();
        }

        // G14: the pavilion held, dragged to a free place and accepted on the moving toolbar stands
        // there on the server's answer (CEREMONY MOVE); home again after (the farm as the server holds it).
        [Fact]
        public void MovingTheTeaPavilionPutsItOnTheNewPlace()
        {
            var go = Item.FindExistingController(Ceremony).GameObject;
            var from = Ceremony.Position;
            var grid = (Toolbox.SceneController.Item as SceneItem).Type.BuildingsGrid;
            var to = grid.CellCoordinates.First(c => c != from && Toolbox.SceneController.CanBePlaced(GridUtils.CalculatePositionWithShape(Ceremony.CeremonyType.Shape, c), go,
                SceneController.ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID | SceneController.ObjectCanBePlaced.OCCUPANCY_ZONES));
            var camera = Toolbox.UserInterfacesManagerController.MainCamera;
            try
            {
                Assert.True(go.GetComponent<Assets.Arch.Events.InputListener>().InputEvent(new Assets.Arch.Events.LongPushEvent(camera.WorldToScreenPoint(go.transform.position))));
                _game.Wait(1);
                Assets.Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Assets.Arch.Events.EndPushEvent(camera.WorldToScreenPoint(go.transform.position + (to.ToWorld() - from.ToWorld()))));
                _game.Wait(1);
                Click(HostLoop.FindByPath("UI Root/DialogsParent").transform.Cast<Transform>().Last(t => t.name == "MovingToolbar(Clone)").Find("AcceptButton"));
                _game.RunUntil(() => Ceremony.Position == to && !Ceremony.IsBlocked, 20);
            }
            finally
            {
                GoHome();
            }
        }

        // G10: visiting a friend whose stall slot calls for help, a tap on the stall opens its dialog;
        // from the slot's help window (a click on the slot opens it) the help given: the goods spent,
        // the slot loaded by the player, the helper's reward (coins, merchant score) given.
        [Fact]
        public void HelpingAFriendsStallSlotLoadsItWithThePlayersGoods()
        {
            Visit("2");
            try
            {
                var slot = Stall.Order.Line3.First(s => s.HelpRequested);
                var goodsBefore = Owned(slot.Toll.ResourceType);
                var reward = slot.GetRewardsForFriendHelper();
                var expected = reward.Select(r => Owned(r.ResourceType) + r.Count).ToList();
                _game.Host(Start.Program.Tap("SceneObjectsMainParent/Stall(Clone)"));
                _game.Wait(1);
                var view = Object.FindObjectOfType<StallDialogView>();
                ClickSlot(view, "_friendView", slot);
                var help = view.GetComponentInChildren<StallDialogProvideHelpView>();

                Click(help.transform.Find("_load"));
                _game.RunUntil(() => Stall.Order.Line3[0].IsLoaded && !Stall.IsBlocked && reward.Select(r => Owned(r.ResourceType)).SequenceEqual(expected), 20);

                Assert.Equal(Toolbox.PlayerObserverData.PlayerData.Id, Stall.Order.Line3[0].Helper);
                Assert.Equal(goodsBefore - slot.Toll.Count, Owned(slot.Toll.ResourceType));
            }
            finally
            {
                GoHome();
            }
        }

        // G14: visiting a friend whose pavilion asks help, a tap on it opens the table that asks; its
        // give button helps: the goods spent, the player the slot's helper, the pavilion's call gone.
        [Fact]
        public void GivingHelpToAFriendsTeaTable()
        {
            Visit("2");
            try
            {
                var slot = Ceremony.GetFirstSlotToHelp();
                var goodsBefore = Owned(slot.Toll.ResourceType);
                _game.Host(Start.Program.Tap("SceneObjectsMainParent/Ceremony(Clone)"));
                _game.Wait(1);

                _game.Host(Start.Program.Click("UI Root/DialogsParent/CeremonyDialogView(Clone)/FriendView/_giveButton"));
                _game.RunUntil(() => !Ceremony.HasSlotsWithHelpRequested() && !Ceremony.IsBlocked, 20);

                Assert.Equal(Toolbox.PlayerObserverData.PlayerData.AsFriendableItem(), Ceremony.Tables[0].Slots.First(s => s.Id == slot.Id).Helper);
                Assert.Equal(goodsBefore - slot.Toll.Count, Owned(slot.Toll.ResourceType));
                Assert.False(Item.FindExistingController(Ceremony).GameObject.transform.Find("_friendTooltip").gameObject.activeSelf);
            }
            finally
            {
                GoHome();
            }
        }
    }
}
