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

        // E7: the ready tea collected from its cloud goes into the storage.
        [Fact]
        public void CollectingReadyTeaAddsItToTheStorage()
        {
            var house = _game.Toolbox.DynamicData.TeaHouseItems.Rows.Values.First(t => t.CompletedTeas.Count > 0);
            var ready = house.CompletedTeas.Count;
            var product = house.CompletedTeas[0].TeaProducingItem.TeaType.ProducingTea.ProducingResources[0];
            var owned = Owned(product);

            house.CollectProduced();
            _game.RunUntil(() => house.CompletedTeas.Count == ready - 1 && Owned(product) == owned + product.Count, 20);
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

        // Kitchen jobs E8-E13, through the kitchen's methods that its dialog's buttons call (the
        // dialog's grids are prefab slots that a blank placeholder lacks).
        KitchenItem Kitchen()
        {
            return _game.Toolbox.DynamicData.KitchenItem;
        }

        // The resources of the stage's recipe of that type id, pasted on the experimental desk.
        List<ResourceType> RecipeResources(int recipeTypeId)
        {
            return _game.Toolbox.AdminData.KitchenRecipeTypes.Rows[recipeTypeId].CellTypes.Select(c => c.Toll.ResourceType).ToList();
        }

        // Cooks the recipe's resources on the experimental desk, as the desk's cook button does.
        void CookExperiment(KitchenItem kitchen, int recipeTypeId)
        {
            kitchen.ExperimentMakeDish(RecipeResources(recipeTypeId));
            _game.RunUntil(() => kitchen.TimeLeftToCookOnExperimentalDesk > 0 && !kitchen.IsDialogControllerBlocked, 20);
        }

        // E8: the resources pasted on the experimental desk are spent and cook on the server's time.
        [Fact]
        public void CookingAnExperimentSpendsThePastedResourcesAndStartsTheDesk()
        {
            var kitchen = Kitchen();
            if (kitchen.ExperimentalDishToClaim != null || kitchen.TimeLeftToCookOnExperimentalDesk > 0)
            {
                kitchen.BoostExperimentRestoring();
                _game.RunUntil(() => kitchen.ExperimentalDishToClaim != null && !kitchen.IsDialogControllerBlocked, 20);
                kitchen.KitchenExperimentalClaimDish();
                _game.RunUntil(() => kitchen.ExperimentalDishToClaim == null && !kitchen.IsDialogControllerBlocked, 20);
            }
            var rice = RecipeResources(2)[1];
            var owned = Owned(new Requirement(rice, 1));

            CookExperiment(kitchen, 2);

            Assert.Equal(owned - 1, Owned(new Requirement(rice, 1)));
            Assert.Equal(3, kitchen.PastedExperimentalCellsToBeCooked.Count);
            Assert.True(kitchen.ElementAndResourceButtonsAtExpKitchenShouldBeBlocked);
        }

        // E8, without a pasted ingredient in the storage: the not-enough-resources dialog, and the
        // desk stays as it was.
        [Fact]
        public void CookingAnExperimentWithoutTheIngredientsShowsTheNotEnoughDialog()
        {
            var kitchen = Kitchen();
            var rice = _game.Toolbox.PlayerObserverData.ResourceItems.Find(RecipeResources(2)[1]);
            var owned = rice.Count;
            var cells = kitchen.PastedExperimentalCellsToBeCooked;
            rice.Count = 0;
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
                rice.Count = owned;
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // E10: an advert takes the kitchen type's reward time off the cooking; the speed-up button
        // spends crystals, and the server hands the dish the pasted resources make.
        [Fact]
        public void SpeedingUpAnExperimentByAnAdvertAndByCrystalsBringsTheDish()
        {
            var kitchen = Kitchen();
            if (kitchen.TimeLeftToCookOnExperimentalDesk <= 0)
            {
                if (kitchen.ExperimentalDishToClaim != null)
                {
                    kitchen.KitchenExperimentalClaimDish();
                    _game.RunUntil(() => kitchen.ExperimentalDishToClaim == null && !kitchen.IsDialogControllerBlocked, 20);
                }
                CookExperiment(kitchen, 2);
            }
            var left = kitchen.TimeLeftToCookOnExperimentalDesk;

            _game.Toolbox.ADsManager.ShowADs(ADsManager.PlaceType.KitchenBoostExperimentalOrderRestoring);
            _game.RunUntil(() => kitchen.TimeLeftToCookOnExperimentalDesk <= left - kitchen.KitchenType.RewardTimeWathingAdsExperimental + 1 && !kitchen.IsDialogControllerBlocked, 20);
            var crystals = Crystals();
            kitchen.BoostExperimentRestoring();
            _game.RunUntil(() => kitchen.ExperimentalDishToClaim != null && !kitchen.IsDialogControllerBlocked, 20);

            Assert.True(Crystals() < crystals);
            _game.RunUntil(() => kitchen.TimeLeftToCookOnExperimentalDesk == 0, 3);
            Assert.Equal(_game.Toolbox.AdminData.KitchenRecipeTypes.Rows[2].Reward[0].ResourceType, kitchen.ExperimentalDishToClaim.ResourceType);
        }

        // E9: the cooked dish claimed opens its recipe in the book; the new stage's message, read,
        // is marked read.
        [Fact]
        public void ClaimingTheDishOpensItsRecipeAndTheStageMessageIsMarkedRead()
        {
            var kitchen = Kitchen();
            if (kitchen.ExperimentalDishToClaim == null)
            {
                if (kitchen.TimeLeftToCookOnExperimentalDesk <= 0)
                {
                    CookExperiment(kitchen, 2);
                }
                kitchen.BoostExperimentRestoring();
                _game.RunUntil(() => kitchen.ExperimentalDishToClaim != null && !kitchen.IsDialogControllerBlocked, 20);
            }

            kitchen.KitchenExperimentalClaimDish();
            _game.RunUntil(() => kitchen.ExperimentalDishToClaim == null && !kitchen.IsDialogControllerBlocked, 20);
            Assert.Contains(2, kitchen.OpenedRecipeTypeIds);
            Assert.Null(kitchen.PastedExperimentalCellsToBeCooked);

            kitchen.CurrentStageItem.PlayerHaveReadNewStageText = false;
            kitchen.CloseStageMessageWindow();
            _game.RunUntil(() => kitchen.CurrentStageItem.PlayerHaveReadNewStageText && !kitchen.IsDialogControllerBlocked, 20);
        }

        // E11: a recipe of the day cooked for its ingredients, sped up for crystals and collected:
        // a new card takes its place and the bonus quest gains its stars.
        [Fact]
        public void CookingSpeedingUpAndCollectingARecipeOfTheDayGivesANewCard()
        {
            var kitchen = Kitchen();
            var card = kitchen.RecipeOfTheDayItems.First(r => r.State == StructureState.COMPLETE && r.CellItems.Any(c => c.Helper == null));
            var ingredient = card.KitchenRecipeType.GetCellTypeByNumber(card.CellItems.First(c => c.Helper == null).Number).Toll;
            var owned = Owned(ingredient);

            kitchen.MakeRecipeOfTheDay(card.Id);
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.Any(r => r.Id == card.Id && r.State == StructureState.PRODUCING) && !kitchen.IsDialogControllerBlocked, 20);
            Assert.Equal(owned - ingredient.Count, Owned(ingredient));
            card = kitchen.RecipeOfTheDayItems.First(r => r.Id == card.Id);
            var crystals = Crystals();
            kitchen.BoostRecipeOfTheDayCooking(card);
            _game.RunUntil(() => card.State == StructureState.PRODUCED && !kitchen.IsDialogControllerBlocked, 20);
            Assert.True(Crystals() < crystals);
            var points = kitchen.BonusQuest.Points;
            var collected = 0;
            Action<Requirement> onCollected = r => collected++;
            kitchen.OnRecipeOfTheDayCollected += onCollected;
            kitchen.CollectRecipeOfTheDay(card.Id);
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.All(r => r.Id != card.Id) && !kitchen.IsDialogControllerBlocked, 20);
            kitchen.OnRecipeOfTheDayCollected -= onCollected;

            Assert.Equal(card.KitchenRecipeType.Reward.Count, collected);
            Assert.True(kitchen.BonusQuest.Points > points || points == kitchen.BonusQuest.KitchenBonusQuestType.TotalPoints);
        }

        // E11: a card removed for its cost gives way to a new one; the daily refresh deals new cards.
        [Fact]
        public void RemovingARecipeCardAndTheDailyRefreshDealNewCards()
        {
            var kitchen = Kitchen();
            var card = kitchen.RecipeOfTheDayItems[0];
            var cost = kitchen.KitchenType.RemovingCardCost;
            var owned = Owned(cost);

            kitchen.RemoveRecipeOfTheDayCard(card.Id);
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.All(r => r.Id != card.Id) && !kitchen.IsDialogControllerBlocked, 20);
            Assert.Equal(owned - cost.Count, Owned(cost));

            var cards = kitchen.RecipeOfTheDayItems.Select(r => r.Id).ToList();
            kitchen.RefreshRecipeOfTheDay();
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.All(r => !cards.Contains(r.Id)) && !kitchen.IsDialogControllerBlocked, 20);
            Assert.True(kitchen.TimeLeftToRefresh > kitchen.KitchenType.TimeForRefresh - 60);
        }

        // E12: the bonus quest collected hands out its reward and a new quest starts from nothing.
        [Fact]
        public void CollectingTheBonusQuestGivesItsRewardAndANewQuest()
        {
            var kitchen = Kitchen();
            var quest = kitchen.BonusQuest;
            var rewards = 0;
            Action<Requirement> onCollected = r => rewards++;
            kitchen.OnBonusQuestCollected += onCollected;

            kitchen.CollectBonusQuest();
            _game.RunUntil(() => kitchen.BonusQuest != quest && !kitchen.IsDialogControllerBlocked, 20);
            kitchen.OnBonusQuestCollected -= onCollected;

            Assert.Equal(quest.Reward.Count, rewards);
            Assert.Equal(0, kitchen.BonusQuest.Points);
        }

        // E13: friends called to help on a cell; an ingredient given to a friend's recipe (its cost
        // spent, the help reward handed out, the giver in the cell); the helper thanked.
        [Fact]
        public void CallingGivingAndThankingForHelpOnARecipeOfTheDay()
        {
            var kitchen = Kitchen();
            var card = kitchen.RecipeOfTheDayItems.First(r => r.CellItems.Count(c => c.Helper == null && !c.CalledForHelp) >= 2);
            var called = card.CellItems.First(c => c.Helper == null && !c.CalledForHelp).Number;
            kitchen.CallHelpRecipeOfTheDay(card.Id, called);
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.First(r => r.Id == card.Id).CellItems.First(c => c.Number == called).CalledForHelp && !kitchen.IsDialogControllerBlocked, 20);

            card = kitchen.RecipeOfTheDayItems.First(r => r.Id == card.Id);
            var given = card.CellItems.First(c => c.Helper == null && c.Number != called).Number;
            var toll = card.KitchenRecipeType.GetCellTypeByNumber(given).Toll;
            var owned = Owned(toll);
            var rewards = 0;
            Action<Requirement, int> onReward = (r, i) => rewards++;
            kitchen.OnFriendRewardCollected += onReward;
            kitchen.GiveIngredientToFriend(card.Id, given);
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.First(r => r.Id == card.Id).CellItems.First(c => c.Number == given).Helper != null && !kitchen.IsDialogControllerBlocked, 20);
            kitchen.OnFriendRewardCollected -= onReward;
            Assert.Equal(owned - toll.Count, Owned(toll));
            Assert.Equal(card.RewardForHelp.Count, rewards);

            kitchen.ThankRecipeOfTheDay(card.Id, given);
            _game.RunUntil(() => kitchen.RecipeOfTheDayItems.First(r => r.Id == card.Id).CellItems.First(c => c.Number == given).ThankedForHelp && !kitchen.IsDialogControllerBlocked, 20);
        }
    }
}
