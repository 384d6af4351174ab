using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Production jobs E1-E13 (manufacture, tea house and kitchen), through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class ProductionJobsTests
    {
        readonly GameSession _game;

        public ProductionJobsTests(GameSession game)
        {
            _game = game;
        }

        ManufactureItem Mill()
        {
            return _game.Toolbox.DynamicData.ManufactureItems.Rows.Values.First(m => m.IsBuilded);
        }

        ProducibleType Flour(ManufactureItem mill)
        {
            return mill.ManufactureType.ProducibleTypes.First(p => p.RequieringResources.All(r => Owned(r) >= r.Count));
        }

        int Owned(Requirement requirement)
        {
            return _game.Toolbox.RequirementsManager.CalculateOwnedCount(requirement, true);
        }

        int Crystals()
        {
            return Owned(new Requirement(_game.Toolbox.AdminData.ResourceTypes.CrystallsType, 1));
        }

        // Starts a product as the dialog's drop does and waits for the server's start time.
        void StartAndConfirm(ManufactureItem mill, ProducibleType producible)
        {
            var queued = mill.ProduciblesQueue.Count;
            mill.StartProducing(producible);
            _game.RunUntil(() => mill.ProduciblesQueue.Count == queued + 1 && mill.ProduciblesQueue.Last().ProducibleItem.StartTime > 0 && !mill.IsBoostingBlocked, 20);
        }

        // E1: the mill touched opens its dialog; a recipe dragged into a free queue cell (a touch of
        // the dialog, not of the field behind it) spends its ingredients and starts on the server's time.
        [Fact]
        public void StartingAManufactureSpendsTheIngredientsAndQueuesTheProduct()
        {
            const string dialog = "UI Root/DialogsParent/_ProductionDialog(Clone)";
            var mill = Mill();
            var queued = mill.ProduciblesQueue.Count;
            var go = Assets.Arch.Mvc.Item.FindExistingController(mill, typeof(ManufactureController)).GameObject;
            // The view on an empty bed, as the player pans it: the dialog opens over it.
            var bed = Assets.Arch.Mvc.Item.FindExistingController(_game.Toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable == null), typeof(GrowingBedController)).GameObject;
            var camera = Camera.main.transform;
            var view = camera.position;
            camera.position = new UnityEngine.Vector3(bed.transform.position.x, bed.transform.position.y, view.z);
            _game.Host(Start.Program.Tap(HostLoop.PathOf(go)));
            _game.RunUntil(() => HostLoop.FindByPath(dialog + "/RecipesGrid/ScrollView/RecipesGrid/00") != null, 5);
            _game.Wait(1);
            var flour = HostLoop.FindByPath(dialog + "/RecipesGrid/ScrollView/RecipesGrid/00").GetComponent<ManufactureProducibleDragDrop>().Producible;
            var ingredient = flour.RequieringResources[0];
            var before = Owned(ingredient);
            try
            {
                _game.Host(Start.Program.Drag(dialog + "/RecipesGrid/ScrollView/RecipesGrid/00", dialog + "/QueueGrid/ScrollView/QueueGrid/03"));
                _game.RunUntil(() => mill.ProduciblesQueue.Count == queued + 1 && mill.ProduciblesQueue.Last().ProducibleItem.StartTime > 0 && !mill.IsBoostingBlocked, 20);
                Assert.True(_game.Toolbox.UserInterfacesManager.IsSpecialDialogOpened(typeof(ManufactureDialogController)));
                Assert.Null(_game.Toolbox.UserInterfacesManager.ActiveToolbar);
            }
            finally
            {
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
                camera.position = view;
            }

            Assert.Equal(before - ingredient.Count, Owned(ingredient));
            Assert.Equal(flour, mill.ProduciblesQueue.Last().ProducibleItem.Producible);
        }

        // E1, without the ingredients: the not-enough-resources dialog, and nothing queued.
        [Fact]
        public void StartingAManufactureWithoutIngredientsShowsTheNotEnoughDialog()
        {
            var mill = Mill();
            var flour = mill.ManufactureType.ProducibleTypes[0];
            var ingredient = _game.Toolbox.PlayerObserverData.ResourceItems.Find(flour.RequieringResources[0].ResourceType);
            var owned = ingredient.Count;
            var queued = mill.ProduciblesQueue.Count;
            ingredient.Count = flour.RequieringResources[0].Count - 1;
            try
            {
                mill.StartProducing(flour);
                _game.Wait(1);

                Assert.NotNull(HostLoop.FindByPath("UI Root/DialogsParent/RequirementNotEnoughDialog(Clone)"));
                Assert.Equal(queued, mill.ProduciblesQueue.Count);
            }
            finally
            {
                ingredient.Count = owned;
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // E2: the boost button spends crystals; the product leaves the queue for the storage.
        [Fact]
        public void BoostingAManufactureSpendsCrystalsAndDeliversTheProduct()
        {
            var mill = Mill();
            if (mill.CurrentProducibleItem == null)
            {
                StartAndConfirm(mill, Flour(mill));
            }
            var head = mill.CurrentProducibleItem;
            var product = head.ProducibleItem.Producible.ProducingResources[0];
            var owned = Owned(product);
            var crystals = Crystals();

            mill.BoostProduction();
            _game.RunUntil(() => !mill.ProduciblesQueue.Contains(head) && Owned(product) == owned + product.Count, 20);

            Assert.True(Crystals() < crystals);
        }

        // E3: the mill touched opens its dialog; a click on its last ready cell collects that product
        // into the storage.
        [Fact]
        public void CollectingAReadyProductAddsItToTheStorage()
        {
            var mill = Mill();
            Assert.NotEmpty(mill.CompletedProducibles);
            var ready = mill.CompletedProducibles.Count;
            var product = mill.CompletedProducibles[ready - 1].ProducibleItem.Producible.ProducingResources[0];
            var owned = Owned(product);
            var go = Assets.Arch.Mvc.Item.FindExistingController(mill, typeof(ManufactureController)).GameObject;

            Assert.True(go.GetComponentInChildren<Assets.Arch.Events.InputListener>().InputEvent(new Assets.Arch.Events.PushEvent(Camera.main.WorldToScreenPoint(go.transform.position))));
            _game.Wait(1);
            var cells = GameObject.Find("_ProductionDialog(Clone)/ReadyGrid").GetComponentsInChildren<ProductionReadyView>();
            try
            {
                cells.Last().Button.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => mill.CompletedProducibles.Count == ready - 1 && Owned(product) == owned + product.Count, 20);
            }
            finally
            {
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // E3: at the tutorial's collect stage a hand points at the mill's ready bubble over a soft
        // block; the bubble clicked, the hand goes and the block is lifted.
        [Fact]
        public void ClickingTheMillsReadyBubbleInTheTutorialTakesTheHandAndBlockAway()
        {
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var done = player.TutorialStage;
            var mill = Mill();
            var bubble = Assets.Arch.Mvc.Item.FindExistingController(mill, typeof(ManufactureProducedNVTController)).GameObject;
            var interfaces = _game.Toolbox.UserInterfacesManagerController;
            System.Func<bool> hand = () => bubble.GetComponentsInChildren<Transform>(true).Any(t => t.name == "HandleTouchingHand(Clone)");
            try
            {
                player.TutorialStage = (int)TutorialStageName.Tutorial_ManufactureCollect;
                ((ManufactureController)Assets.Arch.Mvc.Item.FindExistingController(mill, typeof(ManufactureController))).FillTutorialNVT();
                Assert.NotNull(interfaces.SoftBlockingDialog);
                Assert.True(hand());

                EventDelegate.Execute(bubble.GetComponent<NotVanishingToolbarCollectableParentView>().Button.onClick);
                _game.Wait(1);

                Assert.Null(interfaces.SoftBlockingDialog);
                Assert.False(hand());
            }
            finally
            {
                player.TutorialStage = done;
                interfaces.BlockSoft(false);
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // E4: the buy-cell panel's confirm button buys one more queue cell and one more ready cell.
        [Fact]
        public void BuyingExtraCellsAddsAQueueCellAndAReadyCell()
        {
            var mill = Mill();
            var cells = mill.ProducingCellsCount;
            var readyCells = mill.ReadyCellsCount;
            var crystals = Crystals();
            var cost = mill.BuyAdditionalCellCost + mill.BuyAdditionalReadyCellCost;

            mill.BuyAdditionalProducingCell();
            mill.BuyingAdditionalReadyCell();
            _game.RunUntil(() => mill.ProducingCellsCount == cells + 1 && mill.ReadyCellsCount == readyCells + 1, 20);

            Assert.Equal(crystals - cost, Crystals());
        }
        // E5: the tent of a manufacture whose building time is over, touched: the building is
        // finished, the tent comes off and the built manufacture can be touched.
        [Fact]
        public void FinishingAManufacturesBuildingCompletesIt()
        {
            var building = _game.Toolbox.DynamicData.ManufactureItems.Rows.Values.First(m => m.State == StructureState.BUILDING && m.TimeToFinishBuild <= 0);
            var go = Assets.Arch.Mvc.Item.FindExistingController(building, typeof(ManufactureController)).GameObject;

            _game.Host(Start.Program.Tap(HostLoop.PathOf(go.transform.Find("ManufactureTent(Clone)").gameObject)));
            _game.RunUntil(() => building.State == StructureState.COMPLETE && go.transform.Find("ManufactureTent(Clone)") == null, 20);

            Assert.True(go.GetComponent<Collider2D>().enabled);
        }

        TeaHouseItem TeaHouse(StructureState state)
        {
            return _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState == state);
        }

        // E6: a destroyed tea house restored for its toll, its restoring sped up for crystals to its end.
        [Fact]
        public void RestoringATeaHouseSpendsTheTollAndBoostingSpendsCrystals()
        {
            var house = TeaHouse(StructureState.DESTROYED);
            var toll = house.TeaHouseType.TollForRestore[0];
            var owned = Owned(toll);

            house.StartRestoring();
            _game.RunUntil(() => house.CurrentState == StructureState.RESTORING && house.StartTimeForRestore > 0, 20);
            Assert.Equal(owned - toll.Count, Owned(toll));

            var crystals = Crystals();
            var blocked = false;
            house.BlockPlaceableController += b => blocked = b;
            house.BoostRestoring();
            Assert.True(blocked);
            _game.RunUntil(() => !blocked, 20);
            Assert.True(Crystals() < crystals);
            _game.RunUntil(() => house.TimeToFinishRestore == 0, 3);
        }

        // E6: a tea house whose restoring time is over, touched, is restored.
        [Fact]
        public void FinishingATeaHousesRestoringCompletesIt()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState == StructureState.RESTORING && t.TimeToFinishRestore <= 0);

            house.Restore();
            _game.RunUntil(() => house.CurrentState == StructureState.COMPLETE, 20);
        }

        // E7: tea dragged into a free cell spends its ingredients and brews on the server's time.
        [Fact]
        public void BrewingTeaSpendsTheIngredientsAndQueuesTheTea()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState >= StructureState.COMPLETE && t.HasEmptyCells);
            var tea = _game.Toolbox.AdminData.TeaTypes.Rows.Values.First();
            var ingredient = tea.ProducingTea.RequieringResources[0];
            var owned = Owned(ingredient);
            var queued = house.TeasQueue.Count;

            house.StartProducing(tea);
            _game.RunUntil(() => house.TeasQueue.Count == queued + 1 && house.TeasQueue.Last().TeaProducingItem.StartTime > 0, 20);

            Assert.Equal(owned - ingredient.Count, Owned(ingredient));
            Assert.Equal(StructureState.PRODUCING, house.CurrentState);
        }

        // E7, without the ingredients: the not-enough-resources dialog, and nothing brewing.
        [Fact]
        public void BrewingTeaWithoutIngredientsShowsTheNotEnoughDialog()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState >= StructureState.COMPLETE && t.HasEmptyCells);
            var tea = _game.Toolbox.AdminData.TeaTypes.Rows.Values.First();
            var ingredient = _game.Toolbox.PlayerObserverData.ResourceItems.Find(tea.ProducingTea.RequieringResources[0].ResourceType);
            var owned = ingredient.Count;
            var queued = house.TeasQueue.Count;
            ingredient.Count = tea.ProducingTea.RequieringResources[0].Count - 1;
            try
            {
                house.StartProducing(tea);
                _game.Wait(1);

                Assert.NotNull(HostLoop.FindByPath("UI Root/DialogsParent/RequirementNotEnoughDialog(Clone)"));
                Assert.Equal(queued, house.TeasQueue.Count);
            }
            finally
            {
                ingredient.Count = owned;
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // E7: the brewing tea sped up for crystals; the tea goes into the storage.
        [Fact]
        public void BoostingTeaSpendsCrystalsAndDeliversTheTea()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState >= StructureState.COMPLETE && (t.TeasQueue.Count > 0 || t.HasEmptyCells));
            if (house.TeasQueue.Count == 0)
            {
                house.StartProducing(_game.Toolbox.AdminData.TeaTypes.Rows.Values.First());
                _game.RunUntil(() => house.TeasQueue.Count == 1 && house.TeasQueue[0].TeaProducingItem.StartTime > 0, 20);
            }
            var head = house.TeasQueue[0];
            var product = head.TeaProducingItem.TeaType.ProducingTea.ProducingResources[0];
            var owned = Owned(product);
            var crystals = Crystals();

            house.BoostProduction();
            _game.RunUntil(() => !house.TeasQueue.Contains(head) && Owned(product) == owned + product.Count, 20);

            Assert.True(Crystals() < crystals);
        }

        // E7: the tea house tapped with ready tea: the tea is collected into the storage and its bubble
        // hides; the next tap opens the brewing toolbar.
        [Fact]
        public void CollectingReadyTeaAddsItToTheStorage()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CompletedTeas.Count > 0);
            var ready = house.CompletedTeas.Count;
            var product = house.CompletedTeas[0].TeaProducingItem.TeaType.ProducingTea.ProducingResources[0];
            var owned = Owned(product);
            var controller = Assets.Arch.Mvc.Item.FindExistingController(house, typeof(TeaHouseController));
            var teaHouse = controller.GameObject;
            var bubble = ((TeaHouseProducedNVTController)typeof(TeaHouseController).GetField("_producedNVTController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller)).GameObject;
            Assert.Same(teaHouse, HostLoop.FindByPath(HostLoop.PathOf(teaHouse)));

            _game.Host(Start.Program.Tap(HostLoop.PathOf(teaHouse)));
            _game.RunUntil(() => house.CompletedTeas.Count == ready - 1 && Owned(product) == owned + product.Count, 20);
            _game.RunUntil(() => !bubble.activeInHierarchy, 10);

            _game.Host(Start.Program.Tap(HostLoop.PathOf(teaHouse)));
            _game.RunUntil(() => HostLoop.FindByPath("UI Root/DialogsParent/TeaHouseToolbar(Clone)") != null, 10);
            _game.Toolbox.UserInterfacesManager.CloseToolbar();
            _game.Wait(1);
        }

        // A tea brewed as the toolbar's drop brews it, its brewing time then over as its timer ends it.
        void BrewTeaToItsEnd(TeaHouseItem house)
        {
            var queued = house.TeasQueue.Count;
            house.StartProducing(_game.Toolbox.AdminData.TeaTypes.Rows.Values.First());
            _game.RunUntil(() => house.TeasQueue.Count == queued + 1 && house.TeasQueue.Last().TeaProducingItem.StartTime > 0, 20);
            house.CompleteCurrentProduction();
        }

        // E7: a tea brewed to its end shows the bubble, whose button collects the ready teas; the
        // last one collected, the next tap opens the brewing toolbar (under which one more tea brewed
        // to its end is left ready, as the farm held one).
        [Fact]
        public void CollectingTheLastReadyTeaLetsTheNextTapOpenTheToolbar()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState >= StructureState.COMPLETE && t.HasEmptyCells);
            var controller = Assets.Arch.Mvc.Item.FindExistingController(house, typeof(TeaHouseController));
            var bubble = ((TeaHouseProducedNVTController)typeof(TeaHouseController).GetField("_producedNVTController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(controller)).GameObject;
            BrewTeaToItsEnd(house);
            _game.RunUntil(() => bubble.activeInHierarchy, 10);

            while (house.CompletedTeas.Count > 0)
            {
                var ready = house.CompletedTeas.Count;
                bubble.GetComponent<NotVanishingToolbarCollectableParentView>().Button.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => house.CompletedTeas.Count == ready - 1 && !house.IsCollectingBlocked, 20);
            }
            _game.RunUntil(() => !bubble.activeInHierarchy, 10);

            _game.Host(Start.Program.Tap(HostLoop.PathOf(controller.GameObject)));
            _game.RunUntil(() => HostLoop.FindByPath("UI Root/DialogsParent/TeaHouseToolbar(Clone)") != null, 10);
            BrewTeaToItsEnd(house);
            _game.Toolbox.UserInterfacesManager.CloseToolbar();
            _game.Wait(1);
        }

        // E7: one more brewing cell bought for crystals.
        [Fact]
        public void BuyingATeaCellAddsABrewingCell()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CurrentState >= StructureState.COMPLETE && t.ProducingCellsCount < t.TeaHouseType.MaxProducingCellsCount);
            var cells = house.ProducingCellsCount;
            var crystals = Crystals();
            var cost = house.BuyAdditionalCellCost;

            house.BuyAddtionalCell();
            _game.RunUntil(() => house.ProducingCellsCount == cells + 1, 20);

            Assert.Equal(crystals - cost, Crystals());
        }

        // Kitchen jobs E8-E13, through the kitchen dialog's buttons: the kitchen touched on the field,
        // the resources clicked in the dialog's bottom lists, the desk's, cards' and bonus's buttons.
        const string KitchenDialog = "UI Root/DialogsParent/Kitchen(Clone)";
        const string Desk = KitchenDialog + "/_experimentView";
        const string Cards = KitchenDialog + "/_recipOfTheDayView/_cardsView";

        KitchenItem Kitchen()
        {
            return _game.Toolbox.DynamicData.KitchenItem;
        }

        static bool Shown(string path)
        {
            var go = HostLoop.FindByPath(path);
            return go != null && go.activeInHierarchy;
        }

        // The resources of the stage's recipe of that type id.
        List<ResourceType> RecipeResources(int recipeTypeId)
        {
            return _game.Toolbox.AdminData.KitchenRecipeTypes.Rows[recipeTypeId].CellTypes.Select(c => c.Toll.ResourceType).ToList();
        }

        // A click in the kitchen dialog, run until the kitchen's server answer came.
        void ClickKitchen(string path)
        {
            _game.Host(Start.Program.Click(path));
            _game.RunUntil(() => !Kitchen().IsDialogControllerBlocked, 20);
        }

        // A cost button's click, then its confirmation's.
        void ClickConfirmed(string path)
        {
            _game.Host(Start.Program.Click(path + "/_button"));
            ClickKitchen(path + "/_button");
        }

        // The kitchen touched on the field opens its dialog, whose right tab shows the experimental desk;
        // the new stage's message, where it shows, is read with its button.
        void OpenKitchen()
        {
            _game.Host(Start.Program.Tap("SceneObjectsMainParent/Kitchen(Clone)"));
            _game.RunUntil(() => Shown(KitchenDialog + "/_rightHeaderButton"), 5);
            _game.Host(Start.Program.Click(KitchenDialog + "/_rightHeaderButton"));
            _game.RunUntil(() => Shown(Desk), 5);
            if (Shown(Desk + "/_newSeasonView"))
            {
                ClickKitchen(Desk + "/_newSeasonView/_okButton");
            }
        }

        void CloseKitchen()
        {
            _game.Toolbox.UserInterfacesManager.CloseAll();
            _game.Wait(1);
        }

        // The recipe's resources clicked in the dialog's bottom lists: pasted on the desk.
        void PasteOnTheDesk(int recipeTypeId)
        {
            foreach (var resource in RecipeResources(recipeTypeId))
            {
                var element = HostLoop.FindByPath(KitchenDialog + "/_elementsGrid").GetComponentsInChildren<KitchenElementListElementView>().FirstOrDefault(e => e.ResourceItem.ResourceType.Equals(resource));
                var ingredient = HostLoop.FindByPath(KitchenDialog + "/_ingredientsGrid").GetComponentsInChildren<KitchenIngredientListElementView>().FirstOrDefault(e => e.ResourceItem.ResourceType.Equals(resource));
                var cell = element != null ? element.transform : ingredient.transform;
                _game.Host(Start.Program.Click(HostLoop.PathOf(cell.Find("_button").gameObject)));
            }
        }

        void CookOnTheDesk()
        {
            ClickKitchen(Desk + "/_prepareView/_cookButton");
            _game.RunUntil(() => Kitchen().TimeLeftToCookOnExperimentalDesk > 0 && Shown(Desk + "/_recoveryPanel"), 20);
        }

        void SpeedUpTheDesk()
        {
            ClickConfirmed(Desk + "/_recoveryPanel/_speedUpButton");
            _game.RunUntil(() => Kitchen().ExperimentalDishToClaim != null && Shown(Desk + "/_collectView"), 20);
        }

        // The desk made free as the player does: a dish cooking sped up, a dish cooked claimed.
        void FreeTheDesk()
        {
            if (Shown(Desk + "/_recoveryPanel"))
            {
                SpeedUpTheDesk();
            }
            if (Shown(Desk + "/_collectView"))
            {
                ClickKitchen(Desk + "/_collectView/_cookButton");
            }
        }

        static string Card(int index)
        {
            return Cards + "/_recipeCards" + (index == 0 ? "" : " (" + index + ")");
        }

        // The recipes of the day's tab; a card of the day cooked for its ingredients, sped up for
        // crystals and collected with its buttons.
        void OpenRecipesOfTheDay()
        {
            _game.Host(Start.Program.Click(KitchenDialog + "/_centralHeaderButton"));
            _game.RunUntil(() => Shown(Cards), 5);
        }

        void CookAndSpeedUpACard(int index)
        {
            ClickKitchen(Card(index) + "/_recipeStateView/_cookButton");
            _game.RunUntil(() => Shown(Card(index) + "/_prepareStateView"), 5);
            ClickConfirmed(Card(index) + "/_prepareStateView/_boostButton");
            _game.RunUntil(() => Shown(Card(index) + "/_doneStateView"), 5);
        }

        // E8: the stage's recipe pasted from the bottom lists leaves the storage as it was; cooked, it
        // spends the resources, which the bottom lists then show as the storage holds them, and starts
        // the desk on the server's time.
        [Fact]
        public void CookingAnExperimentSpendsThePastedResourcesAndStartsTheDesk()
        {
            var kitchen = Kitchen();
            OpenKitchen();
            try
            {
                FreeTheDesk();
                var pepper = new Requirement(RecipeResources(2)[1], 1);
                var owned = Owned(pepper);

                PasteOnTheDesk(2);
                Assert.Equal(owned, Owned(pepper));
                CookOnTheDesk();

                Assert.Equal(owned - 1, Owned(pepper));
                Assert.Equal(owned - 1, HostLoop.FindByPath(KitchenDialog + "/_ingredientsGrid").GetComponentsInChildren<KitchenIngredientListElementView>().First(e => e.ResourceItem.ResourceType.Equals(pepper.ResourceType)).ResourceItem.Count);
                Assert.Equal(3, kitchen.PastedExperimentalCellsToBeCooked.Count);
                Assert.True(kitchen.ElementAndResourceButtonsAtExpKitchenShouldBeBlocked);
            }
            finally
            {
                CloseKitchen();
            }
        }

        // E8, without a pasted ingredient in the storage (the method the desk's cook button calls):
        // the not-enough-resources dialog, and the desk stays as it was.
        [Fact]
        public void CookingAnExperimentWithoutTheIngredientsShowsTheNotEnoughDialog()
        {
            var kitchen = Kitchen();
            var pepper = _game.Toolbox.PlayerObserverData.ResourceItems.Find(RecipeResources(2)[1]);
            var owned = pepper.Count;
            var cells = kitchen.PastedExperimentalCellsToBeCooked;
            pepper.Count = 0;
            try
            {
                kitchen.ExperimentMakeDish(RecipeResources(2));
                _game.Wait(1);

                Assert.NotNull(HostLoop.FindByPath("UI Root/DialogsParent/RequirementNotEnoughDialog(Clone)"));
                Assert.Same(cells, kitchen.PastedExperimentalCellsToBeCooked);
                Assert.False(kitchen.IsDialogControllerBlocked);
            }
            finally
            {
                pepper.Count = owned;
                CloseKitchen();
            }
        }

        // E10: the desk's advert button takes the kitchen type's reward time off the cooking; its
        // speed-up button spends crystals, and the collect view shows the dish the pasted resources make.
        [Fact]
        public void SpeedingUpAnExperimentByAnAdvertAndByCrystalsBringsTheDish()
        {
            var kitchen = Kitchen();
            OpenKitchen();
            try
            {
                if (!Shown(Desk + "/_recoveryPanel"))
                {
                    FreeTheDesk();
                    PasteOnTheDesk(2);
                    CookOnTheDesk();
                }
                var left = kitchen.TimeLeftToCookOnExperimentalDesk;

                _game.Host(Start.Program.Click(Desk + "/_recoveryPanel/_adsWatchButton"));
                _game.RunUntil(() => kitchen.TimeLeftToCookOnExperimentalDesk <= left - kitchen.KitchenType.RewardTimeWathingAdsExperimental + 1 && !kitchen.IsDialogControllerBlocked, 20);
                var crystals = Crystals();
                SpeedUpTheDesk();

                Assert.True(Crystals() < crystals);
                Assert.Equal(_game.Toolbox.AdminData.KitchenRecipeTypes.Rows[2].Reward[0].ResourceType, kitchen.ExperimentalDishToClaim.ResourceType);
            }
            finally
            {
                CloseKitchen();
            }
        }

        // E9: the dish claimed with the collect view's button opens its recipe in the book and frees
        // the desk; a new stage's message on the desk, read with its button, is marked read.
        [Fact]
        public void ClaimingTheDishOpensItsRecipeAndTheStageMessageIsMarkedRead()
        {
            var kitchen = Kitchen();
            OpenKitchen();
            try
            {
                if (!Shown(Desk + "/_collectView"))
                {
                    if (!Shown(Desk + "/_recoveryPanel"))
                    {
                        PasteOnTheDesk(2);
                        CookOnTheDesk();
                    }
                    SpeedUpTheDesk();
                }

                ClickKitchen(Desk + "/_collectView/_cookButton");
                Assert.Contains(2, kitchen.OpenedRecipeTypeIds);
                Assert.Null(kitchen.PastedExperimentalCellsToBeCooked);
                Assert.False(Shown(Desk + "/_collectView"));

                kitchen.CurrentStageItem.PlayerHaveReadNewStageText = false;
                kitchen.MakeUpdate();
                ClickKitchen(Desk + "/_newSeasonView/_okButton");
                Assert.True(kitchen.CurrentStageItem.PlayerHaveReadNewStageText);
                Assert.False(Shown(Desk + "/_newSeasonView"));
            }
            finally
            {
                CloseKitchen();
            }
        }

        // E11: a card of the day cooked for its ingredients, sped up for crystals and collected with
        // its buttons: a new card takes its place and the bonus quest gains its stars.
        [Fact]
        public void CookingSpeedingUpAndCollectingARecipeOfTheDayGivesANewCard()
        {
            var kitchen = Kitchen();
            OpenKitchen();
            try
            {
                OpenRecipesOfTheDay();
                var index = kitchen.RecipeOfTheDayItems.FindIndex(r => r.State == StructureState.LOCKED && r.CellItems.Any(c => c.Helper == null));
                var card = kitchen.RecipeOfTheDayItems[index];
                var ingredient = card.KitchenRecipeType.GetCellTypeByNumber(card.CellItems.First(c => c.Helper == null).Number).Toll;
                var owned = Owned(ingredient);
                var crystals = Crystals();

                CookAndSpeedUpACard(index);
                Assert.Equal(owned - ingredient.Count, Owned(ingredient));
                Assert.True(Crystals() < crystals);
                var points = kitchen.BonusQuest.Points;
                var collected = 0;
                Action<Requirement> onCollected = r => collected++;
                kitchen.OnRecipeOfTheDayCollected += onCollected;
                ClickKitchen(Card(index) + "/_doneStateView/_collectButton");
                kitchen.OnRecipeOfTheDayCollected -= onCollected;

                Assert.DoesNotContain(kitchen.RecipeOfTheDayItems, r => r.Id == card.Id);
                Assert.True(Shown(Card(index) + "/_recipeStateView"));
                Assert.Equal(card.KitchenRecipeType.Reward.Count, collected);
                Assert.True(kitchen.BonusQuest.Points > points || points == kitchen.BonusQuest.KitchenBonusQuestType.TotalPoints);
            }
            finally
            {
                CloseKitchen();
            }
        }

        // E11: a card removed with its reset button and the removal window's button, for its cost,
        // gives way to a new one; the daily refresh (what the dialog does when the daily timer ends)
        // deals new cards.
        [Fact]
        public void RemovingARecipeCardAndTheDailyRefreshDealNewCards()
        {
            var kitchen = Kitchen();
            OpenKitchen();
            try
            {
                OpenRecipesOfTheDay();
                var index = kitchen.RecipeOfTheDayItems.FindIndex(r => r.State == StructureState.LOCKED);
                var card = kitchen.RecipeOfTheDayItems[index];
                var cost = kitchen.KitchenType.RemovingCardCost;
                var owned = Owned(cost);

                _game.Host(Start.Program.Click(Card(index) + "/_recipeStateView/_resetButton"));
                ClickKitchen(KitchenDialog + "/_recipOfTheDayView/_deleteView/_removeButton/_button");
                Assert.DoesNotContain(kitchen.RecipeOfTheDayItems, r => r.Id == card.Id);
                Assert.Equal(owned - cost.Count, Owned(cost));

                var cards = kitchen.RecipeOfTheDayItems.Select(r => r.Id).ToList();
                kitchen.RefreshRecipeOfTheDay();
                _game.RunUntil(() => kitchen.RecipeOfTheDayItems.All(r => !cards.Contains(r.Id)) && !kitchen.IsDialogControllerBlocked, 20);
                Assert.True(kitchen.TimeLeftToRefresh > kitchen.KitchenType.TimeForRefresh - 60);
            }
            finally
            {
                CloseKitchen();
            }
        }

        // E12: the bonus quest, its stars gathered from cards collected, collected with its reward
        // button hands out its reward, and a new quest starts from nothing.
        [Fact]
        public void CollectingTheBonusQuestGivesItsRewardAndANewQuest()
        {
            var kitchen = Kitchen();
            OpenKitchen();
            try
            {
                OpenRecipesOfTheDay();
                while (kitchen.BonusQuest.Points < kitchen.BonusQuest.KitchenBonusQuestType.TotalPoints)
                {
                    var index = kitchen.RecipeOfTheDayItems.FindIndex(r => r.State != StructureState.PRODUCING);
                    if (kitchen.RecipeOfTheDayItems[index].State == StructureState.LOCKED)
                    {
                        CookAndSpeedUpACard(index);
                    }
                    ClickKitchen(Card(index) + "/_doneStateView/_collectButton");
                }
                var quest = kitchen.BonusQuest;
                var rewards = 0;
                Action<Requirement> onCollected = r => rewards++;
                kitchen.OnBonusQuestCollected += onCollected;

                ClickKitchen(KitchenDialog + "/_recipOfTheDayView/_bonusView/_rewardButton");
                kitchen.OnBonusQuestCollected -= onCollected;

                Assert.NotSame(quest, kitchen.BonusQuest);
                Assert.Equal(quest.Reward.Count, rewards);
                Assert.Equal(0, kitchen.BonusQuest.Points);
                Assert.Equal("0/" + quest.KitchenBonusQuestType.TotalPoints, HostLoop.FindByPath(KitchenDialog + "/_recipOfTheDayView/_bonusView/_questProgressLabelState").GetComponent<UILabel>().text);
            }
            finally
            {
                CloseKitchen();
            }
        }

        // E13: help called on a card's cell with its button; the neighbour puts the ingredient in it
        // and is thanked with the cell's thank button. At a friend's kitchen, the give button of the
        // card that asks help spends the ingredient, hands out the help reward and puts the player
        // in the cell.
        [Fact]
        public void CallingGivingAndThankingForHelpOnARecipeOfTheDay()
        {
            var toolbox = _game.Toolbox;
            var kitchen = Kitchen();
            OpenKitchen();
            _game.Server.Settings.NeighbourActsAfterSeconds = 1;
            try
            {
                OpenRecipesOfTheDay();
                var index = kitchen.RecipeOfTheDayItems.FindIndex(r => r.State == StructureState.LOCKED && !r.CalledForHelp && r.IngredientCells.Any(c => c.Helper == null));
                var card = kitchen.RecipeOfTheDayItems[index];
                var number = card.IngredientCells.First(c => c.Helper == null).Number;
                var cellView = HostLoop.PathOf(HostLoop.FindByPath(Card(index) + "/_recipeStateView/_ingredientGrid").GetComponentsInChildren<KitchenCardIngredientGridCellView>()[card.IngredientCells.FindIndex(c => c.Number == number)].gameObject);

                ClickKitchen(cellView + "/_helpButton");
                Assert.True(kitchen.RecipeOfTheDayItems[index].CellItems.First(c => c.Number == number).CalledForHelp);
                _game.RunUntil(() => kitchen.RecipeOfTheDayItems[index].CellItems.First(c => c.Number == number).Helper != null && Shown(cellView + "/_thankButton"), 20);
                ClickKitchen(cellView + "/_thankButton");
                Assert.True(kitchen.RecipeOfTheDayItems[index].CellItems.First(c => c.Number == number).ThankedForHelp);
            }
            finally
            {
                _game.Server.Settings.NeighbourActsAfterSeconds = 0;
                CloseKitchen();
            }

            toolbox.VisitFriend(new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = "2" }, Level = 3, Name = "Neighbour" }), Toolbox.ActionType.None);
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.isFriendModeActive && Kitchen() != kitchen && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            var friends = Kitchen();
            try
            {
                _game.Host(Start.Program.Tap("SceneObjectsMainParent/Kitchen(Clone)"));
                _game.RunUntil(() => Shown(KitchenDialog + "/_kitchenFriendView"), 5);
                _game.Wait(1);
                var card = friends.RecipeOfTheDayItems.First(r => r.CalledForHelp);
                var cell = card.CellItems.First(c => c.CalledForHelp);
                var toll = card.KitchenRecipeType.GetCellTypeByNumber(cell.Number).Toll;
                var owned = Owned(toll);
                var rewards = 0;
                Action<Requirement, int> onReward = (r, i) => rewards++;
                friends.OnFriendRewardCollected += onReward;

                ClickKitchen(KitchenDialog + "/_kitchenFriendView/_recipeCardsGrid/ScrollView/_recipeCardsGrid/KitchenFriendCardView/_giveButton");
                friends.OnFriendRewardCollected -= onReward;

                Assert.Equal(owned - toll.Count, Owned(toll));
                Assert.Equal(card.RewardForHelp.Count, rewards);
                Assert.Equal(toolbox.PlayerObserverData.PlayerData.Id, friends.RecipeOfTheDayItems.First(r => r.Id == card.Id).CellItems.First(c => c.Number == cell.Number).Helper.Id.Value);
            }
            finally
            {
                CloseKitchen();
                toolbox.GoHome();
                _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.isNormalModeActive && Kitchen() != friends && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
                _game.Wait(1); // the camera takes the home farm's size
            }
        }
    }
}
