using System.Linq;
using Assets.Arch.Events;
using Assets.Common;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // World jobs (garbage, field chests, decorations), through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class WorldJobsTests
    {
        readonly GameSession _game;

        public WorldJobsTests(GameSession game)
        {
            _game = game;
        }

        // H3: the destroy toolbar of a touched garbage spends the toll and lights it on the server's answer.
        [Fact]
        public void BurningGarbageSpendsTheTollAndLightsIt()
        {
            var toolbox = _game.Toolbox;
            var garbage = toolbox.DynamicData.GarbageItems.Rows.Values.First(g => g.CurrentState == GarbageState.TextOnly);
            var toll = garbage.GarbageType.TollForDestroy[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            Push(garbage.Position);
            ClickToolbar("BasicActionToolbar(Clone)", "Button");
            _game.RunUntil(() => garbage.CurrentState == GarbageState.Burning, 20);

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
        }

        // H3: the speed-up toolbar of a burning garbage, confirmed, spends crystals and burns it down.
        [Fact]
        public void SpeedingUpBurningGarbageSpendsCrystalsAndBurnsItDown()
        {
            var toolbox = _game.Toolbox;
            var garbage = Garbage(GarbageState.Burning);
            var crystals = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType);
            var before = crystals.Count;
            var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(garbage.TimeToFinish);

            Push(garbage.Position);
            ClickToolbar("BasicBoostToolbar(Clone)", "Button/_button");
            ClickToolbar("BasicBoostToolbar(Clone)", "Button/_button");
            _game.RunUntil(() => garbage.CurrentState == GarbageState.BurnedDown, 20);

            Assert.True(cost > 0);
            Assert.Equal(before - cost, crystals.Count);
        }

        // H3: a touch on burnt-down garbage gathers the ash: the garbage goes and its reward drops.
        [Fact]
        public void GatheringTheAshRemovesTheGarbageAndDropsItsReward()
        {
            var toolbox = _game.Toolbox;
            var garbage = Garbage(GarbageState.BurnedDown);
            var reward = garbage.RewardForDestroy[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);

            Push(garbage.Position);
            _game.RunUntil(() => !toolbox.DynamicData.GarbageItems.Rows.ContainsKey(garbage.Id), 20);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 20);
        }

        // H5: a daily chest due arrives from the server on a free cell; a touch opens it on the server's
        // answer: it goes and its reward drops.
        [Fact]
        public void ADailyChestArrivesAndATouchOpensItAndDropsItsReward()
        {
            var toolbox = _game.Toolbox;
            var given = _game.Server.ReadPlayerData().ChestItems.Select(c => c.Id).ToList();
            _game.RunUntil(() => toolbox.DynamicData.ChestItems.Rows.Values.Any(c => !given.Contains(c.Id)), 20);
            var chest = toolbox.DynamicData.ChestItems.Rows.Values.First(c => !given.Contains(c.Id));
            Assert.Equal(ChestSubtype.DAILY_CHEST, chest.Type.Subtype);
            var reward = chest.RewardResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            var crop = chest.RewardResources.First(r => r.ResourceType.WeightInStock > 0);
            var storage = toolbox.PlayerObserverData.ResourceItems.GetResourceHoldingStorageItem(crop.ResourceType);
            var stored = toolbox.PlayerObserverData.ResourceItems.Find(crop.ResourceType);
            var extra = (storage.CurrentLevelCapasity - storage.CurrentOccupancy) / crop.ResourceType.WeightInStock - crop.Count;
            var fullness = Assets.Arch.Mvc.Item.FindExistingController(storage, typeof(BarnStockController)).GameObject.GetComponent<BarnStockViewStates>().ViewStates[storage.Level].Substates;
            stored.Count += extra;
            try
            {
                Push(chest.Position);
                _game.RunUntil(() => !toolbox.DynamicData.ChestItems.Rows.ContainsKey(chest.Id), 20);
                _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 20);
                Assert.True(fullness[fullness.Count - 1].activeSelf); // the silo filled by the drop shows full
            }
            finally
            {
                stored.Count -= extra;
                storage.ChangeSubstate();
                toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // H5: a chest whose reward the storage can't hold stays shut, and the storage-full warning shows.
        [Fact]
        public void AChestWhoseRewardDoesNotFitStaysShut()
        {
            var toolbox = _game.Toolbox;
            var chest = toolbox.DynamicData.ChestItems.Rows.Values.First();
            var crop = chest.RewardResources.First(r => r.ResourceType.WeightInStock > 0);
            var storage = toolbox.PlayerObserverData.ResourceItems.GetResourceHoldingStorageItem(crop.ResourceType);
            var item = toolbox.PlayerObserverData.ResourceItems.Find(crop.ResourceType);
            var owned = item.Count;
            item.Count += storage.CurrentLevelCapasity - storage.CurrentOccupancy;
            try
            {
                Push(chest.Position);

                Assert.True(toolbox.DynamicData.ChestItems.Rows.ContainsKey(chest.Id));
                Assert.Contains("PopupPanelWarning(Clone)", _game.Tree());
            }
            finally
            {
                item.Count = owned;
                toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // H11: a long press on a decoration opens the moving toolbar; its hide button puts the decoration into the storage, and the next tap on the field (the barn) opens what it touches; the shop's decoration tab gives it back.
        [Fact]
        public void HidingADecorationPutsItIntoTheStorage()
        {
            var target = HostLoop.FindByPath("SceneObjectsMainParent/tf_decor_palmtree(Clone)");
            var decoration = _game.Toolbox.PlayerObserverData.DecorationItems.Rows.Values.First(d => Object(new Assets.Common.Vector3(d.Position)) == target);
            var shop = "UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelShop(Clone)";

            try
            {
                _game.Host(Start.Program.Tap(HostLoop.PathOf(target), 1.5f));
                _game.RunUntil(() => Shown("MovingToolbar(Clone)") != null, 10);
                ClickToolbar("MovingToolbar(Clone)", "HideButton");
                _game.Wait(1);
                _game.Host(Start.Program.Tap("SceneObjectsMainParent/Barn(Clone)"));
                _game.Wait(1);

                Assert.True(decoration.IsHidedInStorage);
                Assert.NotNull(Shown("BarnStock_Dialog(Clone)"));

                // Taken back from the shop's decoration tab, it is placed on a free cell for nothing.
                _game.Toolbox.UserInterfacesManager.CloseAll();
                var coins = _game.Toolbox.PlayerObserverData.ResourceItems.Find(_game.Toolbox.AdminData.ResourceTypes.CoinsType);
                var before = coins.Count;
                _game.Host(Start.Program.Click(shop + "/Button"));
                _game.Wait(2);
                _game.Host(Start.Program.Click(shop + "/TabsAndContent (2)/Button"));
                _game.Wait(1);
                var to = FreeCell();
                BuyAt(to, "Bench");
                _game.RunUntil(() => !decoration.IsHidedInStorage && decoration.Position == to && !decoration.IsBlocked, 20);

                Assert.Equal(before, coins.Count);
            }
            finally
            {
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Host(Start.Program.Click(shop + "/TabsAndContent/Button"));
                ShopItem(null, false);
            }
        }

        // H1: a tap on a closed zone's clouds opens its panel; its open button spends the toll and opens the zone on the server's answer.
        [Fact]
        public void OpeningAZoneSpendsItsTollAndOpensIt()
        {
            var toolbox = _game.Toolbox;
            var zone = toolbox.DynamicData.ZoneItems.Find(3);
            var toll = zone.ZoneType.TollForOpen[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            _game.Host(Start.Program.Tap("ZonesParent/Zone3/Clouds"));
            _game.RunUntil(() => GameObject.Find("UnlockZone(Clone)") != null, 10);
            var zoneTask = toolbox.PlayerObserverData.QuestItems.Rows.Values.SelectMany(q => q.GetActualTasks()).First(t => t.TargetType == QuestTaskTarget.ZoneOpen);
            var fetched = false;
            System.Action onFetched = () => fetched = true;
            toolbox.PlayerObserverData.QuestItems.OnUpdated += onFetched;
            _game.Host(Start.Program.Click(HostLoop.PathOf(GameObject.Find("UnlockZone(Clone)/OpenZoneButton"))));
            _game.RunUntil(() => zone.IsOpened && fetched, 20);
            toolbox.PlayerObserverData.QuestItems.OnUpdated -= onFetched;

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
            Assert.False(HostLoop.FindByPath("ZonesParent/Zone3").activeInHierarchy);
            // Its clouds fade out.
            var clouds = HostLoop.FindByPath("ZonesParent/Zone3/Clouds").GetComponent<SpriteRenderer>();
            _game.RunUntil(() => clouds.color.a == 0f, 5);
            _game.RunUntil(() => GameObject.Find("UnlockZone(Clone)") == null, 5);
            Assert.Null(GameObject.Find("UnlockZone(Clone)"));
            // C6: the quest task of opening a zone is done, and the quests fetched after it keep it done.
            Assert.True(zoneTask.IsCompleted);
        }

        // H2: the zone panel's buy-level button, confirmed, spends the level's cost and makes the zone available on the server's answer.
        [Fact]
        public void BuyingAZoneLevelPermissionMakesItAvailable()
        {
            var toolbox = _game.Toolbox;
            var zone = toolbox.DynamicData.ZoneItems.Find(2);
            var cost = zone.ZoneType.NotEnoughtOfLevelCost;
            var before = toolbox.RequirementsManager.CalculateOwnedCount(cost, true);
            try
            {
                TouchClouds("ZonesParent/Zone2/Clouds");
                var button = HostLoop.PathOf(GameObject.Find("UnlockZone(Clone)/BuyRequiredLevelButton/_button"));
                _game.Host(Start.Program.Click(button));
                _game.Host(Start.Program.Click(button));
                _game.RunUntil(() => zone.IsAvailbale && !zone.IsBuyLevelButtonBlocked, 20);

                Assert.Equal(before - cost.Count, toolbox.RequirementsManager.CalculateOwnedCount(cost, true));
                Assert.True(GameObject.Find("UnlockZone(Clone)/IsLevelCompleted").activeSelf);
            }
            finally
            {
                toolbox.UserInterfacesManager.ClosePopupPanel();
                _game.Wait(1);
            }
        }

        // H4: when the garbage generation's time comes the server is asked, and the garbage it generated stands on a free place of the field, where a touch reaches it; it carries a reward for its gathering.
        [Fact]
        public void GarbageGeneratedOverTimeStandsOnAFreePlace()
        {
            var given = _game.Server.ReadPlayerData().GarbageItems.Select(g => g.Id).ToList();
            GarbageItem garbage = null;
            _game.RunUntil(() => (garbage = _game.Toolbox.DynamicData.GarbageItems.Rows.Values.FirstOrDefault(g => !given.Contains(g.Id))) != null, 20);

            Assert.Same(Assets.Arch.Mvc.Item.FindExistingController(garbage, typeof(GarbageController)).GameObject, Object(garbage.Position));
            Assert.NotEmpty(garbage.RewardForDestroy);
        }

        // H6: a blocked location point's restore toolbar spends the toll and starts the restore; sped up and touched, the point is restored and its reward drops.
        [Fact]
        public void RestoringALocationPointSpendsTheTollAndRestoresIt()
        {
            var toolbox = _game.Toolbox;
            var point = toolbox.DynamicData.LocationPointItems.Rows[2];
            var toll = point.LocationPointType.TollForRestore[0];
            var reward = point.LocationPointType.RewardForRestore[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            TouchPoint(point);
            ClickToolbar("BasicActionToolbar(Clone)", "Button");
            _game.RunUntil(() => point.State == StructureState.DESTROYED && point.RestoreTimeLeft > 0, 20);
            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));

            before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            TouchPoint(point);
            ClickToolbar("BasicBoostToolbar(Clone)", "Button/_button");
            ClickToolbar("BasicBoostToolbar(Clone)", "Button/_button");
            _game.RunUntil(() => point.RestoreTimeLeft == 0, 20);
            TouchPoint(point);
            _game.RunUntil(() => point.State == StructureState.COMPLETE, 20);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 20);
        }

        // H10: a held decoration dragged onto a free cell of an opened zone and accepted stands there on the server's answer.
        [Fact]
        public void MovingADecorationToAFreeCellPutsItThere()
        {
            var decoration = Decoration();
            var from = new Assets.Common.Vector3(decoration.Position);
            var to = FreeCell();

            Move(from, to);
            _game.RunUntil(() => decoration.Position == to && !decoration.IsBlocked, 20);

            Assert.NotNull(Object(to));
            Assert.Null(Object(from));
        }

        // H10: a decoration dropped on a cell another object stands on is refused and goes back to its own cell.
        [Fact]
        public void MovingADecorationOntoAnOccupiedCellIsRefused()
        {
            var decoration = Decoration();
            var from = new Assets.Common.Vector3(decoration.Position);
            var to = new Assets.Common.Vector3(_game.Toolbox.DynamicData.BedItems.Rows.Values.First().Position);

            Move(from, to);

            Assert.Equal(from, decoration.Position);
            Assert.False(decoration.IsBlocked);
        }

        // H7: a free character dragged from a location point's dialog into a research slot; the start
        // button spends the toll and sends the character to research on the server's time.
        [Fact]
        public void SendingACharacterToResearchStartsThePointsResearch()
        {
            var toolbox = _game.Toolbox;
            var point = toolbox.DynamicData.LocationPointItems.Rows[1];
            var toll = point.LocationPointType.ResearchRequirements[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            TouchPoint(point);
            var view = UnityEngine.Object.FindObjectOfType<LocationResearchDialogView>();
            var character = view.Charaсters.GetComponentsInChildren<LocationDragDropItem>().First(d => d.enabled);
            var slot = view.SelectedCharacters.GetComponentInChildren<LocationSelectedCharacterView>().gameObject;
            _game.Host(Start.Program.Drag(character.gameObject, slot));
            _game.RunUntil(() => point.SelectedCharacters.Count == 1, 5);
            view.StartResearch.GetComponent<BuyMissingButtonLocation>().DoActionButton.gameObject.SendMessage("OnClick");
            _game.RunUntil(() => point.State == StructureState.PRODUCING && point.StartTimeForResearch > 0 && point.ResearchTimeLeft > 0, 20);

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
            Assert.Equal(CharacterState.BUSY, point.SendedCharactersForResearching.Single().Avaliability);
        }

        // H7: a click on the bubble of a point whose research is done shows its rewards; collected, they drop, the point is free again and its characters come back; the reward window logs no exception.
        [Fact]
        public void ClaimingAResearchedLocationsRewardsDropsThemAndFreesItsCharacters()
        {
            var toolbox = _game.Toolbox;
            var since = _game.LogCount;
            var point = toolbox.DynamicData.LocationPointItems.Rows[3];
            var character = point.SendedCharactersForResearching[0];
            var reward = point.Rewards[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);

            _game.Host(Start.Program.Click(HostLoop.PathOf(Assets.Arch.Mvc.Item.FindExistingController(point, typeof(LocationInProgressOrReadyNVT)).GameObject)));
            _game.Wait(2);
            var dialog = toolbox.UserInterfacesManager.FindAlreadyOpenDialog(typeof(RequirementRewardWindowDialogController));
            var view = dialog.GameObject.GetComponent<RequirementRewardWindowView>();
            view.GetComponentInChildren<RequirementRewardDropBagBaseView>().Button.gameObject.SendMessage("OnClick");
            _game.RunUntil(() => view.CollectRewardButton.gameObject.activeInHierarchy, 20);
            _game.Host(Start.Program.Click(HostLoop.PathOf(view.CollectRewardButton.gameObject)));
            _game.RunUntil(() => point.State == StructureState.COMPLETE, 20);

            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 20);
            Assert.Equal(CharacterState.FREE, character.Avaliability);
            Assert.False(_game.Logged(x => x.Contains("Exception"), since));
        }

        // H8: the shop's decoration tab shows its decorations and filter; filtered by crystals, those bought with coins go.
        [Fact]
        public void BrowsingTheShopsTabsAndFilterShowsTheirItems()
        {
            var shop = "UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelShop(Clone)";
            var filter = HostLoop.FindByPath(shop + "/Filter");
            System.Func<string[]> titles = () => HostLoop.FindByPath(shop).GetComponentsInChildren<ShopElementParts>().Select(p => p.Title.key).ToArray();
            ShopItem(null, false);
            _game.Host(Start.Program.Click(shop + "/Button"));
            _game.Wait(2);

            _game.Host(Start.Program.Click(shop + "/TabsAndContent (2)/Button"));
            _game.Wait(1);
            Assert.True(filter.activeSelf);
            Assert.Contains("Bench", titles());
            _game.Host(Start.Program.Click(shop + "/Filter/RightFilterButton"));
            _game.Host(Start.Program.Click(shop + "/Filter/RightFilterButton"));
            _game.Wait(1);
            Assert.DoesNotContain("Bench", titles());

            _game.Host(Start.Program.Click(shop + "/Filter/LeftFilterButton"));
            _game.Host(Start.Program.Click(shop + "/Filter/LeftFilterButton"));
            _game.Host(Start.Program.Click(shop + "/TabsAndContent/Button"));
            _game.Wait(1);
            Assert.False(filter.activeSelf);
            ShopItem(null, false);
        }

        // H8: the shop's first filling puts the tutorial's mill first on the manufactures' tab, even
        // when another kind there sorts before it.
        [Fact]
        public void TheShopsFirstFillingPutsTheMillFirstOnTheManufacturesTab()
        {
            var shop = _game.Toolbox.OverlayMainPanel.ShopPanel.ShopStructureScrollData;
            var mill = shop.ShopElements[1].Items.Single();
            var other = shop.ShopElements.Values.SelectMany(t => t.Items).First(e => e.CompareTo(mill) < 0);
            var tab = new InfiniteShopScrollView.ShopScrollViewTab(InfiniteShopScrollView.Filter.All);
            tab.Add(other);
            tab.Add(mill);
            var fresh = new GameObject("Shop");
            fresh.AddComponent<UIPanel>();
            fresh.AddComponent<UIScrollView>();
            var scroll = fresh.AddComponent<InfiniteShopScrollView>();
            scroll.ShopElements = new System.Collections.Generic.Dictionary<int, InfiniteShopScrollView.ShopScrollViewTab> { { 1, tab } };
            scroll.CurrentTab = 1;
            try
            {
                scroll.Init();

                Assert.Same(mill, tab.Items[0]);
                Assert.Equal("Mill", fresh.GetComponentsInChildren<ShopElementParts>().First().Title.key);
            }
            finally
            {
                UnityEngine.Object.Destroy(fresh);
            }
        }

        // H9: a shop bed tapped and dragged onto a free cell stands there; accepted, it is bought: the cost is spent and it keeps the server's id.
        [Fact]
        public void BuyingABedInTheShopPlacesItWithTheServersId()
        {
            BuyOnAFreeCell("GardenBed", (item, to) =>
            {
                var bed = (BedItem)item;
                return bed.Id > 0 && _game.Toolbox.DynamicData.BedItems.Rows[bed.Id] == bed && bed.Position == to;
            });
        }

        // H9: a shop tree placed on a free cell and accepted is bought (PLANT answer): the cost is spent and it keeps the server's id.
        [Fact]
        public void BuyingATreeInTheShopPlacesItWithTheServersId()
        {
            var cost = BuyOnAFreeCell("AppleTree", (item, to) =>
            {
                var tree = (PlantItem)item;
                return tree.Id > 0 && _game.Toolbox.DynamicData.PlantItems.Rows[tree.Id] == tree && tree.Position == to;
            });
            _game.Toolbox.PlayerObserverData.ResourceItems.Find(cost.ResourceType).Count += cost.Count; // given back: the tests share one purse
        }

        // Buys the shop's item on the first free cell of the first zone; kept tells when the item stands
        // there under the server's id.
        Requirement BuyOnAFreeCell(string title, System.Func<Assets.Arch.Mvc.Item, Assets.Common.Vector3, bool> kept)
        {
            var toolbox = _game.Toolbox;
            var to = FreeCell();
            var cost = ShopItem(title).GetComponent<ShopItemForBuying>().BuyingShopType.Cost;
            var before = toolbox.RequirementsManager.CalculateOwnedCount(cost, true);

            var item = BuyAt(to, title);
            _game.RunUntil(() => kept(item, to), 20);

            Assert.NotNull(Object(to));
            Assert.Equal(before - cost.Count, toolbox.RequirementsManager.CalculateOwnedCount(cost, true));
            ShopItem(null, false);
            return cost;
        }

        // H9: a shop bed accepted on a cell another bed stands on is not bought: it goes, nothing is spent and the shop opens again.
        [Fact]
        public void BuyingABedOntoAnOccupiedCellIsRefused()
        {
            var toolbox = _game.Toolbox;
            var to = new Assets.Common.Vector3(toolbox.DynamicData.BedItems.Rows.Values.First().Position);
            var cost = ShopItem("GardenBed").GetComponent<ShopItemForBuying>().BuyingShopType.Cost;
            var before = toolbox.RequirementsManager.CalculateOwnedCount(cost, true);
            var beds = toolbox.DynamicData.BedItems.Rows.Count;

            var bed = (BedItem)BuyAt(to, "GardenBed");
            _game.Wait(1);

            Assert.True(bed.Id < 0);
            Assert.Equal(beds, toolbox.DynamicData.BedItems.Rows.Count);
            Assert.Equal(before, toolbox.RequirementsManager.CalculateOwnedCount(cost, true));
            Assert.True(toolbox.OverlayMainPanel.ShopPanel.IsOpen);
            ShopItem(null, false);
        }

        // The first free cell of the first zone.
        Assets.Common.Vector3 FreeCell()
        {
            var zone = _game.Toolbox.DynamicData.ZoneItems.Find(1);
            return Grid.CellCoordinates.First(c => zone.Contains(c) && Object(c) == null && !_game.Toolbox.DynamicData.GarbageItems.Rows.Values.Any(g => g.Position == c));
        }

        LogicGrid Grid
        {
            get { return (_game.Toolbox.SceneController.Item as SceneItem).Type.BuildingsGrid; }
        }

        GameObject Object(Assets.Common.Vector3 cell)
        {
            GameObject found;
            Grid.GameObjectsOnOccupedCells.TryGetValue(cell, out found);
            return found;
        }

        // A decoration standing on the field (the field's controllers hold the player's own, PlayerObserverData's).
        DecorationItem Decoration()
        {
            return _game.Toolbox.PlayerObserverData.DecorationItems.Rows.Values.First(d => !d.IsHidedInStorage);
        }

        // The shop's item of that title, the shop opened (or closed) with the main panel's shop button.
        ShopDragDropItem ShopItem(string title, bool open = true)
        {
            var shop = "UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelShop(Clone)";
            if (_game.Toolbox.OverlayMainPanel.ShopPanel.IsOpen != open)
            {
                _game.Host(Start.Program.Click(shop + "/Button"));
                _game.Wait(2);
            }
            if (!open)
            {
                return null;
            }
            return HostLoop.FindByPath(shop).GetComponentsInChildren<ShopElementParts>().First(p => p.Title.key == title).ItemToBuy.GetComponent<ShopDragDropItem>();
        }

        // The view moved onto a bed, the shop's item tapped (it is put in the middle of the view, over the
        // bed), dragged onto the cell and accepted with the moving toolbar's accept button; the item being bought.
        Assets.Arch.Mvc.Item BuyAt(Assets.Common.Vector3 cell, string title)
        {
            var camera = Camera.main.transform;
            var view = camera.position;
            var bed = new Assets.Common.Vector3(_game.Toolbox.DynamicData.BedItems.Rows.Values.First().Position).ToWorld();
            camera.position = new UnityEngine.Vector3(bed.x, bed.y, view.z);
            var item = ShopItem(title);
            item.gameObject.SendMessage("OnClick");
            var bought = item.BuyingItem;
            _game.RunUntil(() => Shown("MovingToolbar(Clone)") != null, 10);
            _game.Wait(1);
            var to = new GameObject("Cell");
            to.transform.position = cell.ToWorld();
            _game.Host(Start.Program.Drag(Assets.Arch.Mvc.Item.FindExistingController(bought).GameObject, to));
            UnityEngine.Object.Destroy(to);
            _game.Wait(1);
            ClickToolbar("MovingToolbar(Clone)", "AcceptButton");
            camera.position = view;
            return bought;
        }

        // A long touch on the object standing on the cell: the object is held and the moving toolbar opens.
        void Hold(Assets.Common.Vector3 cell)
        {
            var target = Object(cell);
            var camera = _game.Toolbox.UserInterfacesManagerController.MainCamera;
            Assert.True(target.GetComponentInChildren<InputListener>().InputEvent(new LongPushEvent(camera.WorldToScreenPoint(target.transform.position))));
            _game.RunUntil(() => Shown("MovingToolbar(Clone)") != null, 10);
        }

        // A garbage in the given state, brought there as the player does where none is.
        GarbageItem Garbage(int state)
        {
            var rows = _game.Toolbox.DynamicData.GarbageItems.Rows.Values;
            var garbage = rows.FirstOrDefault(g => g.CurrentState == state) ?? rows.First(g => g.CurrentState < state);
            if (garbage.CurrentState == GarbageState.TextOnly)
            {
                garbage.StartBurning();
                _game.RunUntil(() => garbage.CurrentState == GarbageState.Burning, 20);
            }
            if (state == GarbageState.BurnedDown && garbage.CurrentState == GarbageState.Burning)
            {
                garbage.BoostBurning();
                _game.RunUntil(() => garbage.CurrentState == GarbageState.BurnedDown, 20);
            }
            return garbage;
        }

        // A touch on a zone's clouds, as the input source hands it to their listener; the zone's panel opens.
        void TouchClouds(string path)
        {
            var clouds = HostLoop.FindByPath(path);
            Assert.True(clouds.GetComponent<InputListener>().InputEvent(new PushEvent(Camera.main.WorldToScreenPoint(clouds.transform.position))));
            _game.RunUntil(() => GameObject.Find("UnlockZone(Clone)") != null, 10);
        }


        // A touch on a location point, as the input source hands it to the point's listener.
        void TouchPoint(LocationPointItem point)
        {
            var target = Assets.Arch.Mvc.Item.FindExistingController(point, typeof(LocationPointController)).GameObject;
            Assert.True(target.GetComponent<InputListener>().InputEvent(new PushEvent(Camera.main.WorldToScreenPoint(target.transform.position))));
            _game.Wait(2);
        }

        // Held, dragged from one cell to another and accepted on the moving toolbar.
        void Move(Assets.Common.Vector3 from, Assets.Common.Vector3 to)
        {
            Hold(from);
            var camera = _game.Toolbox.UserInterfacesManagerController.MainCamera;
            GlobalEventDispatcher.Instance.DispatchEvent(new EndPushEvent(camera.WorldToScreenPoint(Object(from).transform.position + (to.ToWorld() - from.ToWorld()))));
            _game.Wait(1);
            ClickToolbar("MovingToolbar(Clone)", "AcceptButton");
            _game.Wait(1);
        }

        // The toolbar shown of that name (toolbars closed before stay hidden under the same name).
        static Transform Shown(string toolbar)
        {
            foreach (Transform t in HostLoop.FindByPath("UI Root/DialogsParent").transform)
            {
                if (t.name == toolbar && t.gameObject.activeInHierarchy)
                {
                    return t;
                }
            }
            return null;
        }

        // A click on a control of the toolbar shown.
        void ClickToolbar(string toolbar, string control)
        {
            Shown(toolbar).Find(control).gameObject.SendMessage("OnClick");
            _game.Wait(0.2f);
        }

        // A touch on the object standing on the cell, as the input source hands it to the object's listener.
        void Push(Assets.Common.Vector3 cell)
        {
            var target = Object(cell);
            Assert.True(target.GetComponentInChildren<InputListener>().InputEvent(new PushEvent(Camera.main.WorldToScreenPoint(target.transform.position))));
            _game.Wait(2);
        }
    }
}
