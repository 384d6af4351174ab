using System.Linq;
using Assets.Common;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Farming jobs, through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class FarmingJobsTests
    {
        readonly GameSession _game;

        public FarmingJobsTests(GameSession game)
        {
            _game = game;
        }

        // D1: the planting toolbar's seed dragged onto an empty bed; the bed is planted again after its
        // harvest.
        [Fact]
        public void PlantingABedSpendsTheSeedsAndStartsItsTimerOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var bed = toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable == null);
            var seeds = bed.BedType.PlanterableTypes[0];
            var seed = seeds.RequiredResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(seed, true);

            // The bed touched (as the input source hands it to its listener), its toolbar's seed dragged onto it.
            var target = Assets.Arch.Mvc.Item.FindExistingController(bed, typeof(GrowingBedController)).GameObject;
            Assert.True(target.GetComponent<Assets.Arch.Events.InputListener>().InputEvent(new Assets.Arch.Events.PushEvent(Camera.main.WorldToScreenPoint(target.transform.position))));
            _game.Wait(1);
            _game.Host(Start.Program.Drag(GameObject.Find("GrowingBed_PlantingToolbar(Clone)/PlantingGrid/ScrollView/PlantingGrid/a0000"), target));
            _game.RunUntil(() => bed.StartTime > 0, 20);

            Assert.NotNull(bed.CurrentPlanterable);
            Assert.Equal(before - seed.Count, toolbox.RequirementsManager.CalculateOwnedCount(seed, true));

            // Ripe, harvested and planted again, its new crop takes the tap (the harvest's effect shows
            // over it) and opens its boost toolbar.
            bed.BoostProduction();
            _game.RunUntil(() => bed.IsReadyForCollecting, 20);
            bed.Collect();
            _game.RunUntil(() => bed.IsEmpty, 20);
            var startTime = bed.StartTime;
            toolbox.UserInterfacesManagerController.CurrentRecipe = seeds;
            bed.Plant(null);
            _game.RunUntil(() => bed.StartTime != startTime, 20);
            TapObject(target, "");
            _game.RunUntil(() => GameObject.Find("BasicBoostToolbar(Clone)") != null, 10);
            toolbox.UserInterfacesManager.CloseToolbar();
            _game.Wait(1);
        }

        // D2: a growing bed's crop touched opens its ripening toolbar; its boost button, confirmed,
        // speeds it up (a bed is planted first where none grows).
        [Fact]
        public void BoostingABedSpendsCrystalsAndRipensItOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var bed = toolbox.DynamicData.BedItems.Rows.Values.FirstOrDefault(b => b.TimeToFinish > 10);
            if (bed == null)
            {
                bed = toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable == null);
                var startTime = bed.StartTime;
                toolbox.UserInterfacesManagerController.CurrentRecipe = bed.BedType.PlanterableTypes[0];
                bed.Plant(null);
                _game.RunUntil(() => bed.StartTime != startTime, 20);
            }
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);
            var before = crystals.Count;
            var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(bed.TimeToFinish);
            var crop = Assets.Arch.Mvc.Item.FindExistingController(bed.CurrentPlanterable, typeof(PlanterableController)).GameObject;
            const string boost = "UI Root/DialogsParent/BasicBoostToolbar(Clone)#1/Button/_button";

            Assert.True(crop.GetComponent<Assets.Arch.Events.InputListener>().InputEvent(new Assets.Arch.Events.PushEvent(Camera.main.WorldToScreenPoint(crop.transform.position))));
            _game.RunUntil(() => HostLoop.FindByPath(boost) != null && HostLoop.FindByPath(boost).activeInHierarchy, 10);
            _game.Host(Start.Program.Click(boost));
            _game.Host(Start.Program.Click(boost));
            _game.RunUntil(() => bed.IsReadyForCollecting, 20);

            Assert.True(cost > 0);
            Assert.Equal(before - cost, crystals.Count);
        }

        // D3: a ripe crop touched opens its bed's harvest toolbar; the toolbar's tool dragged onto the
        // crop harvests it.
        [Fact]
        public void HarvestingARipeBedEmptiesItAndDropsItsCrops()
        {
            var toolbox = _game.Toolbox;
            var bed = toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable != null && b.IsReadyForCollecting);
            var crop = bed.CurrentPlanterable.PlanterableType.ProducingResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(crop, true);
            var planted = Assets.Arch.Mvc.Item.FindExistingController(bed.CurrentPlanterable, typeof(PlanterableController)).GameObject;

            Assert.True(planted.GetComponent<Assets.Arch.Events.InputListener>().InputEvent(new Assets.Arch.Events.PushEvent(Camera.main.WorldToScreenPoint(planted.transform.position))));
            _game.RunUntil(() => GameObject.Find("CollectHarvestToolbar(Clone)/ToolSprite") != null, 10);
            var tool = GameObject.Find("CollectHarvestToolbar(Clone)/ToolSprite");
            _game.Host(Start.Program.Drag(tool, planted));
            _game.RunUntil(() => bed.IsEmpty, 20);

            Assert.Equal(before + crop.Count, toolbox.RequirementsManager.CalculateOwnedCount(crop, true));
            // The toolbar is closed, its tool kept for the next opening.
            Assert.Null(toolbox.UserInterfacesManager.ActiveToolbar);
            Assert.True(tool.activeSelf);
        }

        // D3: an egg tree's harvest (the gathered resources that a bed acting as it yields) counts
        // towards the eggs achievement.
        [Fact]
        public void AnEggTreesHarvestCountsTowardsTheEggsAchievement()
        {
            var manager = _game.Toolbox.AchievementManager;
            var gathered = _game.Toolbox.AdminData.ResourceTypes.Rows.Values.First(r => r.GenesisType == ResourceSubtypes.GATHERABLE_RESOURCE);
            var achievement = _game.Toolbox.PlayerObserverData.AchievementItems.Rows.Values.First(a => a.AchievementType.Id == manager.AchievementId_CollectEggsBed.AdminTypeId);
            var before = achievement.Progress;

            manager.CollectFromBed(BedSubtype.EGG_TREE_ACT_LIKE_BED, new System.Collections.Generic.List<Requirement> { new Requirement(gathered, 2) });

            Assert.Equal(before + 2, achievement.Progress);
        }

        // D3, F2: a harvest that the silo can't hold shows the storage-full dialog and keeps the crop.
        [Fact]
        public void HarvestingIntoAFullSiloShowsTheStorageFullDialog()
        {
            var toolbox = _game.Toolbox;
            var bed = toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable != null && b.IsReadyForCollecting);
            var crop = bed.CurrentPlanterable.PlanterableType.ProducingResources[0];
            var silo = toolbox.PlayerObserverData.ResourceItems.GetResourceHoldingStorageItem(crop.ResourceType);
            var item = toolbox.PlayerObserverData.ResourceItems.Find(crop.ResourceType);
            var owned = item.Count;
            item.Count += silo.CurrentLevelCapasity - silo.CurrentOccupancy;
            try
            {
                bed.Collect();
                _game.Wait(1);

                Assert.False(bed.IsEmpty);
                Assert.Contains("PopupPanelWarning(Clone)", _game.Tree());
            }
            finally
            {
                item.Count = owned;
                toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // F2: planting with too few seeds shows the not-enough-resources dialog; buying the rest for
        // crystals plants the bed.
        [Fact]
        public void PlantingWithTooFewSeedsOffersToBuyTheMissingOnes()
        {
            var toolbox = _game.Toolbox;
            var bed = toolbox.DynamicData.BedItems.Rows.Values.First(b => b.CurrentPlanterable == null);
            var seeds = bed.BedType.PlanterableTypes[0];
            var seed = toolbox.PlayerObserverData.ResourceItems.Find(seeds.RequiredResources[0].ResourceType);
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);
            var owned = seed.Count;
            var crystalsBefore = crystals.Count;
            seed.Count = seeds.RequiredResources[0].Count - 1;
            try
            {
                var startTime = bed.StartTime;
                toolbox.UserInterfacesManagerController.CurrentRecipe = seeds;
                bed.Plant(null);
                _game.Wait(1);
                // The placeholder keeps the cost button's UIButton in its child "_button".
                const string buy = "UI Root/DialogsParent/RequirementNotEnoughDialog(Clone)/SimpleButtonToBuy/_button";
                Assert.True(bed.IsEmpty);
                Assert.NotNull(HostLoop.FindByPath(buy));

                // The buy button asks to confirm, then buys the missing seed for crystals and plants.
                _game.Host(Start.Program.Click(buy));
                _game.Host(Start.Program.Click(buy));
                _game.RunUntil(() => bed.StartTime != startTime, 20);

                Assert.NotNull(bed.CurrentPlanterable);
                Assert.True(crystals.Count < crystalsBefore);
            }
            finally
            {
                seed.Count = owned;
                toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // F1: a tap on a built storage opens its dialog; its upgrade button spends the toll and
        // raises its level.
        [Fact]
        public void UpgradingAStorageSpendsItsTollAndRaisesItsLevelOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var storage = toolbox.PlayerObserverData.ResourceStorageItems.Rows.Values.First(s => s.Level == 1);
            var toll = storage.ResourceStorageType.ResourcesForUpgrade[0];
            var tool = toolbox.PlayerObserverData.ResourceItems.Find(toll.ResourceType);
            var before = tool.Count;
            const string button = "UI Root/DialogsParent/BarnStock_Dialog(Clone)/UpgradeButton";

            var go = Assets.Arch.Mvc.Item.FindExistingController(storage, typeof(BarnStockController)).GameObject;
            TapObject(go, "");
            _game.RunUntil(() => HostLoop.FindByPath(button) != null && HostLoop.FindByPath(button).activeInHierarchy, 10);
            _game.Host(Start.Program.Click(button));
            _game.RunUntil(() => storage.Level == 2, 20);

            Assert.Equal(before - (1 + toll.Count), tool.Count);
            Assert.False(storage.IsBlocked);
            // The dialog gives way to the congratulation with the new capacity, which a tap closes.
            const string popup = "UI Root/DialogsParent/PopupPanelInformation(Clone)";
            _game.RunUntil(() => HostLoop.FindByPath(popup) != null && HostLoop.FindByPath(popup).activeInHierarchy, 10);
            Assert.False(HostLoop.FindByPath("UI Root/DialogsParent/BarnStock_Dialog(Clone)").activeInHierarchy);
            Assert.Equal(storage.CurrentLevelCapasity.ToString(), HostLoop.FindByPath(popup + "/Value").GetComponent<UILabel>().text);
            TapObject(go, "");
            _game.RunUntil(() => HostLoop.FindByPath(popup) == null || !HostLoop.FindByPath(popup).activeInHierarchy, 5);
        }

        // F1: a tap on a storage not yet built opens its restore toolbar; its button restores it:
        // its first level, then its reward.
        [Fact]
        public void RestoringAStorageBuildsItsFirstLevelOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var storage = toolbox.PlayerObserverData.ResourceStorageItems.Rows.Values.First(s => s.Level == 0);
            var reward = storage.ResourceStorageType.RewardForRestore[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            const string button = "UI Root/DialogsParent/BasicActionToolbar(Clone)/Button";

            TapObject(Assets.Arch.Mvc.Item.FindExistingController(storage, typeof(BarnStockController)).GameObject, "");
            _game.RunUntil(() => HostLoop.FindByPath(button) != null && HostLoop.FindByPath(button).activeInHierarchy, 10);
            _game.Host(Start.Program.Click(button));
            _game.RunUntil(() => storage.Level == 1, 20);

            Assert.False(storage.IsBlocked);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 10);
        }

        // D4: a ripe tree touched opens its harvest toolbar; its tool dragged over the fruit collects
        // it, and the last fruit moves the tree to its next state.
        [Fact]
        public void CollectingATreesLastFruitStartsItsNextStateOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var tree = toolbox.DynamicData.PlantItems.Rows.Values.First(p => p.IsReadyForCollecting && p.CurrentState == 0);
            var state = tree.CurrentState;
            var controller = (TreeBushController)Assets.Arch.Mvc.Item.FindExistingController(tree, typeof(TreeBushController));
            var fruit = controller.FruitsOfCurrentSubstate[0].gameObject;
            try
            {
                Assert.True(controller.GameObject.GetComponent<Assets.Arch.Events.InputListener>().InputEvent(new Assets.Arch.Events.PushEvent(Camera.main.WorldToScreenPoint(controller.GameObject.transform.position))));
                _game.RunUntil(() => GameObject.Find("TreeBushCollectHarvestToolbar(Clone)") != null, 10);
                _game.Host(Start.Program.Drag(GameObject.Find("TreeBushCollectHarvestToolbar(Clone)"), fruit));
                _game.RunUntil(() => tree.CurrentState == state + 1, 20);

                Assert.True(tree.TimeToFinish > 0);
                Assert.NotEmpty(tree.NotCollectedFruitNumbers);
            }
            finally
            {
                // The tree's tool leaves its toolbar open, hidden, till the next touch.
                toolbox.UserInterfacesManager.CloseToolbar();
                _game.Wait(1);
            }
        }

        // D4: a ripe tree updated again (as a fruit collected while others are left on it updates it)
        // shows one ready effect.
        [Fact]
        public void ARipeTreeUpdatedAgainShowsOneReadyEffect()
        {
            var tree = _game.Toolbox.DynamicData.PlantItems.Rows.Values.First(p => p.IsReadyForCollecting);
            var controller = Assets.Arch.Mvc.Item.FindExistingController(tree, typeof(TreeBushController));

            controller.Update();
            _game.Wait(GameSession.Frame);

            Assert.Equal(1, controller.GameObject.GetComponentsInChildren<Transform>().Count(t => t.name == "Plant_ReadyToCollect(Clone)"));
        }

        // D5: the ripening toolbar's boost button on a growing tree (a ripe one is picked first where
        // none grows).
        [Fact]
        public void BoostingATreeSpendsCrystalsAndRipensItsFruitOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var tree = toolbox.DynamicData.PlantItems.Rows.Values.FirstOrDefault(p => p.TimeToFinish > 10);
            if (tree == null)
            {
                tree = toolbox.DynamicData.PlantItems.Rows.Values.First(p => p.IsReadyForCollecting);
                var state = tree.CurrentState;
                tree.Collect(0);
                _game.RunUntil(() => tree.CurrentState == state + 1, 20);
            }
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);
            var before = crystals.Count;
            var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(tree.TimeToFinish);

            tree.BoostProduction();
            _game.RunUntil(() => tree.IsReadyForCollecting, 20);

            Assert.True(cost > 0);
            Assert.Equal(before - cost, crystals.Count);
        }

        // D6: a tap on a dead tree opens its toolbar; calling friends for help spends one of the day's calls.
        [Fact]
        public void CallingHelpForADeadTreeMarksItAndSpendsACallOnTheServersAnswer()
        {
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var tree = _game.Toolbox.DynamicData.PlantItems.Rows.Values.First(p => p.IsTreeDead && !p.CalledForHelp);
            var calls = player.CountOfCallHelpForRestorePlant;

            Assert.True(tree.CanBeCalledForHelp);
            TapTreeAndClick(tree, "CallHelpButton");
            _game.RunUntil(() => tree.CalledForHelp, 20);

            Assert.Equal(calls - 1, player.CountOfCallHelpForRestorePlant);
        }

        // D6: a tap on a dead tree opens its toolbar; cutting it spends the axe and removes the tree.
        [Fact]
        public void CuttingADeadTreeSpendsItsTollAndRemovesItOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var tree = toolbox.DynamicData.PlantItems.Rows.Values.Last(p => p.IsTreeDead && !p.CalledForHelp);
            var toll = tree.PlantType.ResourcesNeededForCutting[0];
            var tool = toolbox.PlayerObserverData.ResourceItems.Find(toll.ResourceType);
            var before = tool.Count;

            TapTreeAndClick(tree, tree.CanBeCalledForHelp ? "CutTreeButtonTB" : "CutTreeButtonOB");
            _game.RunUntil(() => !toolbox.DynamicData.PlantItems.Rows.ContainsKey(tree.Id), 20);

            Assert.Equal(before - toll.Count, tool.Count);
        }

        // D7: visiting a friend (or the bot), their dead tree that they called help for (what a tap on
        // it calls in the friend's farm) is restored on the server's answer (PLANT DONATE, or BOT_DONATE
        // for the bot) and gives its reward; home again after.
        [Theory]
        [InlineData("2")]
        [InlineData("botbot_001_001")]
        public void RestoringAFriendsDeadTreeRevivesItAndGivesItsRewardOnTheServersAnswer(string friendId)
        {
            var toolbox = _game.Toolbox;
            var friend = new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = friendId }, Level = 3, Name = "Neighbour" });
            // The drops still flying land before the farm is left.
            _game.Wait(3);
            toolbox.VisitFriend(friend, Toolbox.ActionType.None);
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            Assert.Equal(friend.IsBot, toolbox.isBotFriendModeActive);

            var tree = toolbox.DynamicData.PlantItems.Rows.Values.First(p => p.IsTreeDead && p.CalledForHelp);
            var reward = tree.PlantType.RewardsForRestoring[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            tree.RestoreFriendTree();
            _game.RunUntil(() => !tree.IsTreeDead, 20);
            Assert.Equal(0, tree.CurrentState);
            Assert.Equal(before + reward.Count, toolbox.RequirementsManager.CalculateOwnedCount(reward, true));

            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelVisitingFriend(Clone)/GoHomeButton"));
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
            _game.Wait(1); // the camera takes the home farm's size
        }

        // D7, B3: the player's tree that a friend restored shows who did it (their data from the
        // server); a tap on the tree's sign thanks them and ends the help on the server's answer.
        [Fact]
        public void ThankingTheFriendWhoRestoredATreeEndsItsHelpOnTheServersAnswer()
        {
            var tree = _game.Toolbox.DynamicData.PlantItems.Rows.Values.First(p => !p.WasRestoringConfirmed);
            _game.RunUntil(() => tree.PlayerWhoRestoredPlant != null, 10);
            Assert.Equal("Neighbour", tree.PlayerWhoRestoredPlant.Name);

            TapTree(tree, "/TreeBushSign(Clone)");
            _game.RunUntil(() => tree.WasRestoringConfirmed, 10);
            Assert.False(tree.CalledForHelp);
            Assert.Null(tree.PlayerWhoRestoredPlant);
        }

        // D7, B3: the neighbour answers the player's call for help on a dead tree after the seconds the
        // server's settings give (the server's push): the tree revives with him as its helper, his
        // data from the server. The farm as the server holds it is loaded before where no dead tree
        // waits for a call, and again after.
        [Fact]
        public void TheNeighbourAnswersACallForHelpOnADeadTree()
        {
            var toolbox = _game.Toolbox;
            if (!toolbox.DynamicData.PlantItems.Rows.Values.Any(p => p.IsTreeDead && !p.CalledForHelp))
            {
                LoadFarmAgain();
            }
            var tree = toolbox.DynamicData.PlantItems.Rows.Values.First(p => p.IsTreeDead && !p.CalledForHelp);
            _game.Server.Settings.NeighbourActsAfterSeconds = 1;
            try
            {
                TapTreeAndClick(tree, "CallHelpButton");
                _game.RunUntil(() => !tree.IsTreeDead && tree.PlayerWhoRestoredPlant != null, 20);
                Assert.Equal("Neighbour", tree.PlayerWhoRestoredPlant.Name);
            }
            finally
            {
                _game.Server.Settings.NeighbourActsAfterSeconds = 0;
                toolbox.UserInterfacesManager.CloseAll();
                LoadFarmAgain();
            }
        }

        void LoadFarmAgain()
        {
            var toolbox = _game.Toolbox;
            toolbox.GoHome();
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
        }

        // D12: a tap on the ready totem collects its elements and starts the next cycle; its boost
        // button then spends crystals to make it ready again.
        [Fact]
        public void CollectingATotemRestartsItAndBoostingItSpendsCrystals()
        {
            var toolbox = _game.Toolbox;
            var totem = toolbox.DynamicData.TotemItems.Rows.Values.First();
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);

            totem.CollectElements();
            _game.RunUntil(() => totem.TimeToFinish > 0 && !totem.IsBlocked, 20);
            var before = crystals.Count;
            var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(totem.TimeToFinish);

            totem.BoostProduction();
            _game.RunUntil(() => totem.TimeToFinish == 0 && !totem.IsBlocked, 20);

            Assert.True(cost > 0);
            Assert.Equal(before - cost, crystals.Count);
        }

        // D8: an hour after its last try the bot's timer asks the server to restore a plant, and the
        // server's answer schedules the next try.
        [Fact]
        public void TheBotsPlantRestoringTimerAsksTheServerAndIsRescheduled()
        {
            var timers = _game.Toolbox.PlayerObserverData.PlayerData.Timers;
            var due = TimeUtils.CalculateNowTime() - _game.Toolbox.AdminData.BotData.RestoresUsersPlantTime;
            timers.BotRestoresUsersPlantStartTime = due;

            timers.CalculateBotRestoresUsersPlantTimer();
            _game.RunUntil(() => timers.BotRestoresUsersPlantStartTime != due, 20);

            Assert.True(timers.TimeBeforeBotRestoresUsersPlantStartTime > 0);
        }

        // D9: the ruined plantation's recovery toolbar, its boost button, and the finished restoring.
        [Fact]
        public void RestoringAPlantationSpendsItsTollAndReadiesItForPlanting()
        {
            var toolbox = _game.Toolbox;
            var plantation = toolbox.DynamicData.PlantationItems.Rows.Values.First(p => p.CurrentState == StructureState.DESTROYED);
            var toll = plantation.PlantationType.TollForRestore[0];
            var paid = toolbox.PlayerObserverData.ResourceItems.Find(toll.ResourceType);
            var before = paid.Count;

            plantation.StartRestoring();
            _game.RunUntil(() => plantation.CurrentState == StructureState.RESTORING && !plantation.IsBlocked, 20);
            Assert.Equal(before - toll.Count, paid.Count);
            plantation.BoostRestoring();
            _game.RunUntil(() => plantation.TimeToFinishRestoring == 0 && !plantation.IsBlocked, 20);
            plantation.Restore();
            _game.RunUntil(() => plantation.CurrentState == StructureState.NEED_TO_BE_PLANTED, 20);
        }

        // D10: the plantation's planting toolbar, then its boost button while it grows.
        [Fact]
        public void PlantingAPlantationAndBoostingItMakesItsCropReady()
        {
            var toolbox = _game.Toolbox;
            var plantation = toolbox.DynamicData.PlantationItems.Rows.Values.First(p => p.CurrentState == StructureState.NEED_TO_BE_PLANTED);
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);

            plantation.Plant();
            _game.RunUntil(() => plantation.CurrentState == StructureState.PRODUCING && !plantation.IsBlocked, 20);
            var before = crystals.Count;
            var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(plantation.TimeToFinishGrowing);
            plantation.BoostGrowing();
            _game.RunUntil(() => plantation.TimeToFinishGrowing == 0 && !plantation.IsBlocked, 20);

            Assert.True(cost > 0);
            Assert.Equal(before - cost, crystals.Count);
        }

        // D11: a tap on the ripe plantation collects a bush group: its crone hides and its tea drops.
        [Fact]
        public void CollectingARipePlantationHidesItsCroneAndDropsItsCrop()
        {
            var toolbox = _game.Toolbox;
            var plantation = toolbox.DynamicData.PlantationItems.Rows.Values.First(p => p.CurrentState == StructureState.PRODUCING && p.TimeToFinishGrowing == 0 && p.CronesLeft.Count > 0);
            var crop = plantation.PlantationType.ProducingGatherable.ProducingResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(crop, true);
            var controller = (PlantationController)Assets.Arch.Mvc.Item.FindExistingController(plantation, typeof(PlantationController));
            var crone = controller.GameObject.GetComponent<PlantationView>().CronesGroups[plantation.CronesLeft[0] - 1].Group[0].Crone.gameObject;
            var left = plantation.CronesLeft.Count;

            controller.InteractWithPlantation();
            _game.RunUntil(() => plantation.CronesLeft.Count == left - 1 && !plantation.IsBlocked, 20);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(crop, true) == before + crop.Count, 10);

            Assert.False(crone.activeSelf);
        }

        // The view moved onto the object (as the player pans it), then the object (or what is below
        // it) tapped by its path as tree shows it: the n-th active object of that name.
        void TapObject(GameObject go, string below)
        {
            var camera = Camera.main.transform;
            camera.position = new UnityEngine.Vector3(go.transform.position.x + 1, go.transform.position.y + 1, camera.position.z);
            var parent = go.transform.parent;
            var n = 1;
            for (var i = 0; parent.GetChild(i) != go.transform; i++)
            {
                if (parent.GetChild(i).name == go.name && parent.GetChild(i).gameObject.activeSelf) n++;
            }
            _game.Host(Start.Program.Tap(HostLoop.PathOf(go) + "#" + n + below));
        }

        void TapTree(PlantItem tree, string below)
        {
            TapObject(Assets.Arch.Mvc.Item.FindExistingController(tree, typeof(TreeBushController)).GameObject, below);
        }

        // A tap on the tree opens its toolbar; the toolbar's button clicked.
        void TapTreeAndClick(PlantItem tree, string button)
        {
            var path = "UI Root/DialogsParent/TreeBushCutOrCallHelpToolbar(Clone)/" + button;
            TapTree(tree, "");
            _game.RunUntil(() => HostLoop.FindByPath(path) != null && HostLoop.FindByPath(path).activeInHierarchy, 10);
            _game.Host(Start.Program.Click(path));
        }
    }
}
