using System.Linq;
using Assets.Arch.Mvc;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Trade and order jobs (roadside shop G1-G4, order board G7-G8), through the server stand-in
    // and RPCDispatcher.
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

        // G3: the advert medal dropped on a cell on sale: the cell is advertised and the next advert
        // waits out the cooldown.
        [Fact]
        public void AdvertisingACellOnSaleStartsTheAdvertCooldown()
        {
            var cell = Shop.Cells.First(c => c.State == RoadsideShopCellState.FULL);

            Assert.True(Shop.TryToAdvertise(cell));
            _game.RunUntil(() => cell.IsAdvertising && !cell.IsBlocked, 20);

            Assert.True(Shop.MustCooldownToAvertiseSomething);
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

        // G7: an order the stock can't fill is refused with the not-enough-resources dialog.
        [Fact]
        public void CompletingAnOrderWithoutItsGoodsShowsTheNotEnoughResourcesDialog()
        {
            var cell = OrderCell("Flour");
            var order = cell.Order;
            var view = OpenOrders(cell);

            Click(view.AcceptButton);

            Assert.True(Toolbox.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(NotEnoughResourcesDialogController)));
            Assert.Equal(order.Id, cell.OrderId);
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
    }
}
