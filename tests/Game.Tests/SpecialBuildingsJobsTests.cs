using System.Linq;
using Assets.Common;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Special buildings (jobs I1-I19), through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class SpecialBuildingsJobsTests
    {
        readonly GameSession _game;

        public SpecialBuildingsJobsTests(GameSession game)
        {
            _game = game;
        }

        T OpenDialog<T>() where T : DialogController
        {
            return Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(T)) as T;
        }

        static bool IsClosed(DialogController dialog)
        {
            return dialog.GameObject == null || !dialog.GameObject.activeInHierarchy;
        }

        static T Field<T>(object owner, string name)
        {
            var field = owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return (T)field.GetValue(owner);
        }

        // The host's click on the control; where rows of a list share one path, the row's own control
        // gets the click the host would send it.
        void Click(Component control)
        {
            var path = HostLoop.PathOf(control.gameObject);
            if (HostLoop.FindByPath(path) == control.gameObject)
            {
                _game.Host(Start.Program.Click(path));
                return;
            }
            Assert.True(control.gameObject.activeInHierarchy, path + " is inactive");
            control.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            _game.Wait(GameSession.Frame);
        }

        // I15: the wheel's pedestal tapped: its first visit's talk, whose goal opens the wheel's dialog;
        // the free spin the wheel came with, then a spin for crystals while no free one is left; each
        // time the server's cell collected (a resource, a star's jackpot coins or an arrow's free spin),
        // with no exception logged; the dialog closed, its leaving timer no longer counts down.
        [Fact]
        public void SpinningTheWheelCollectsTheCellTheServerChose()
        {
            var toolbox = _game.Toolbox;
            var since = _game.LogCount;
            var wheel = toolbox.DynamicData.WheelOfFortuneItem;
            const string talk = "UI Root/DialogsParent/CharacterTalkDialog(Clone)";
            _game.RunUntil(() => wheel.IsWheelAwaliable && !wheel.IsBlocked && wheel.CountOfFreeSpins > 0, 20);

            _game.Host(Start.Program.Tap("SceneObjectsMainParent/WheelOfFortune(Clone)/PedestalAnimator"));
            _game.RunUntil(() => HostLoop.FindByPath(talk + "/NextButton") != null, 10);
            _game.Host(Start.Program.Click(talk + "/NextButton"));
            _game.Wait(1);
            _game.Host(Start.Program.Click(talk + "/NextButton"));
            _game.RunUntil(() => HostLoop.FindByPath(talk + "/GoalButton") != null, 10);
            _game.Wait(1);
            _game.Host(Start.Program.Click(talk + "/GoalButton"));
            _game.RunUntil(() => OpenDialog<WheelOfFortuneDialogController>() != null && OpenDialog<WheelOfFortuneDialogController>().DialogNowActive, 10);
            var dialog = OpenDialog<WheelOfFortuneDialogController>();
            var view = dialog.GameObject.GetComponent<WheelOfFortuneDialogView>();

            SpinAndCollect(view, 0);
            while (wheel.CountOfFreeSpins > 0)
            {
                SpinAndCollect(view, 0);
            }
            EnsureCrystals(wheel.CountOfRollAttemtsUsed + 1);
            Click(view.RotateForPaymentButton);
            SpinAndCollect(view, wheel.CountOfRollAttemtsUsed + 1);

            Assert.True(dialog.GameObject.activeInHierarchy);
            toolbox.UserInterfacesManager.CloseAll();
            _game.Wait(1);
            CloseDialogs();
            view.TimeToLeaveLabel.text = "";
            _game.Wait(2);
            Assert.Equal("", view.TimeToLeaveLabel.text);
            Assert.False(_game.Logged(x => x.Contains("Exception"), since));
        }

        // A spin of the wheel's dialog (free, or the paid one accepted) for the crystals given; the cell
        // the server chose, once the wheel stops, collected.
        void SpinAndCollect(WheelOfFortuneDialogView view, int cost)
        {
            var toolbox = _game.Toolbox;
            var wheel = toolbox.DynamicData.WheelOfFortuneItem;
            var crystals = new Requirement(toolbox.AdminData.ResourceTypes.CrystallsType, 1);
            var before = toolbox.RequirementsManager.CalculateOwnedCount(crystals, true);
            var spin = cost > 0 ? view.RotateForPaymentAcceptButton : view.RotateForFreeButton;
            _game.RunUntil(() => spin.gameObject.activeInHierarchy, 10);
            Click(spin);
            _game.RunUntil(() => view.CollectRewardButton.gameObject.activeInHierarchy, 20);
            Assert.Equal(before - cost, toolbox.RequirementsManager.CalculateOwnedCount(crystals, true));

            var cell = wheel.CellWithReward;
            var gain = cell.CellType.Subtype == WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_REQUIREMENT ? cell.Reward
                : cell.CellType.Subtype == WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_STAR ? new Requirement(toolbox.AdminData.ResourceTypes.CoinsType, wheel.GetCountOfMoneyForStar(System.Math.Min(wheel.CountOfStars + 1, 3)))
                : null;
            var owned = gain != null ? toolbox.RequirementsManager.CalculateOwnedCount(gain, true) : 0;
            var spins = wheel.CountOfFreeSpins;
            Click(view.CollectRewardButton);
            _game.RunUntil(() => gain != null ? toolbox.RequirementsManager.CalculateOwnedCount(gain, true) == owned + gain.Count : wheel.CountOfFreeSpins == spins + 1, 10);
            Assert.Null(wheel.CellWithReward);
        }

        // I17: a friend's gift letter collected from the mailbox's dialog leaves the mailbox.
        [Fact]
        public void CollectingALetterRemovesItOnTheServersAnswer()
        {
            var mailbox = _game.Toolbox.PlayerObserverData.MailboxItem;
            var letter = mailbox.Letters.First(l => l.Subtype == LetterSubtype.FriendGift);
            var controller = (MailboxController)Assets.Arch.Mvc.Item.FindExistingController(mailbox, typeof(MailboxController));

            controller.Interact(null);
            var dialog = OpenDialog<MailboxDialogController>();
            var letterView = dialog.GameObject.GetComponentsInChildren<MailboxLetterDialogView>().First(v => v.Letter == letter);
            Click(Field<UIButton>(letterView, "_collectButton"));
            _game.RunUntil(() => !mailbox.Letters.Contains(letter) && !mailbox.IsBlocked, 10);

            Assert.DoesNotContain(dialog.GameObject.GetComponentsInChildren<MailboxLetterDialogView>(), v => v.Letter == letter);
            dialog.Close();
            _game.RunUntil(() => IsClosed(dialog), 5);
        }

        // I14: the cinema room's ad watched to its end (the ad network's stand-in plays it at once).
        [Fact]
        public void WatchingTheCinemaRoomsAdGivesItsRewardOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var kino = toolbox.DynamicData.KinoRoomItem;
            var reward = kino.KinoRoomType.RewardForWatching[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            var controller = (KinoRoomController)Assets.Arch.Mvc.Item.FindExistingController(kino, typeof(KinoRoomController));

            controller.Interact(null);
            var dialog = OpenDialog<KinoRoomDialogController>();
            Click(dialog.GameObject.GetComponent<KinoRoomDialogLabels>().WatchADsButton);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 10);

            Assert.False(kino.IsBlocked);
            _game.RunUntil(() => IsClosed(dialog), 5);
        }

        // I18: an achievement's level reached by the progress the game's actions add: the level is
        // marked for its reward and reported to the server (ACHIEVEMENT/COMPLETE_LEVEL); its reward
        // claimed, the completed popup shows.
        [Fact]
        public void ReachingAnAchievementLevelLetsItsRewardBeClaimedAndShared()
        {
            var toolbox = _game.Toolbox;
            var manager = toolbox.AchievementManager;
            var achievement = toolbox.PlayerObserverData.AchievementItems.Rows.Values.First(a => a.AchievementType.Id == manager.AchievementId_CollectEarthBed.AdminTypeId);
            var level = achievement.AchievementType.Levels[achievement.ClaimedLevel];
            Assert.False(achievement.CurrentLevelCanBeRewarded);

            manager.ChangeAchievementProgress(manager.AchievementId_CollectEarthBed, level.CountOfActivities - achievement.Progress);
            _game.Wait(1);

            Assert.True(achievement.CurrentLevelCanBeRewarded);

            // Claimed from the achievements dialog that the main panel's button opens; then shared.
            var reward = level.RewardResources[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelExpirience(Clone)/Button/AchievementsButton"));
            var dialog = OpenDialog<AchievementDialogController>();
            try
            {
                var widget = dialog.GameObject.GetComponentsInChildren<AchievementDialogItemView>().First(w => w.TitleLabel.GetComponent<UILocalize>().key == level.Name);
                Click(widget.ClaimButton);
                _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 10);
                Assert.True(achievement.Completed);
                _game.RunUntil(() => GameObject.Find("AchievementComplete(Clone)") != null, 10);
                Assert.True(widget.ShareButton.gameObject.activeInHierarchy);
                Click(widget.ShareButton);
            }
            finally
            {
                CloseDialogs();
            }
        }

        // I4: the laboratory's craft tab: the claim assembles the amulet from its element on the server's
        // answer; the amulet's cell dragged onto the character's craft slot puts it on, and the
        // character's delete button takes it off again.
        [Fact]
        public void CraftingAnAmuletAndPuttingItOnAndOffACharacter()
        {
            var toolbox = _game.Toolbox;
            var laboratory = toolbox.DynamicData.LaboratoryItem;
            var amulet = toolbox.AdminData.CraftTypes.Rows.Values.First(c => c.ElementLevel == 2);
            var guard = toolbox.DynamicData.CharacterItems.Rows.Values.First(c => c.CharacterType.Role == CharacterRole.BLOCK);
            var dialog = LaboratoryDialogController.CreateDialog(laboratory, Assets.Arch.Mvc.Item.FindExistingController(laboratory, typeof(LaboratoryController)));
            dialog.Instantiate();
            _game.RunUntil(() => dialog.DialogNowActive, 5);
            var view = dialog.GameObject.GetComponent<CraftDialogView>();
            try
            {
                Click(view.Tabs[1]);
                Click(view.Claim);
                _game.RunUntil(() => amulet.FindItem().Count == 1, 10);
                Assert.Equal(0, amulet.CraftRequirement[0].CraftType.FindItem().Count);
                Click(OpenDialog<NewItemOpenedDialogController>().GameObject.GetComponent<NewItemOpenedView>().DoActionButton);

                var cell = view.SpellsGrid[0].GetComponentsInChildren<CraftDragDropData>().First(d => d.CraftTypeId == amulet.Id).gameObject;
                _game.Host(Start.Program.Drag(cell, view.CraftIcon.gameObject));
                _game.RunUntil(() => guard.WearedCraft == amulet, 10);
                Assert.Equal(0, amulet.FindItem().Count);
                Assert.Equal(amulet.PrefabForUIName, view.CraftIcon.spriteName);
                Click(view.DeleteCraftFromCharacterButton);
                _game.RunUntil(() => guard.WearedCraft == null, 10);
                Assert.Equal(1, amulet.FindItem().Count);
            }
            finally
            {
                CloseDialogs();
            }
        }

        // I1: the library's restore toolbar button: the toll spent, the restoring started at the
        // server's time; sped up, a tap finishes it, and the toll is not spent again.
        [Fact]
        public void StartingTheLibrarysRestoreSpendsTheTollAndStartsItsTimer()
        {
            var toolbox = _game.Toolbox;
            var library = toolbox.DynamicData.LibraryItem;
            Assert.Equal(StructureState.RESTORE_NODES, library.State);
            var toll = library.LibraryRoomType.TollForRestore[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            library.StartRestoring();
            _game.RunUntil(() => library.State == StructureState.RESTORING && !library.IsBlocked, 10);

            Assert.True(library.StartTimeForRestore > 0);
            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));

            library.BoostRestoring();
            _game.RunUntil(() => library.TimeToFinishRestore <= 0 && !library.IsBlocked, 10);
            _game.Host(Start.Program.Tap("SceneObjectsMainParent/Library(Clone)"));
            _game.RunUntil(() => library.IsRestored && !library.IsBlocked, 10);

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
        }

        // The ruined temple's NVT (item.OpenMainDialog) opens its restore toolbar (showing the
        // restore time, where one is given); its button spends the toll, and the server's answer
        // restores the temple and raises its totem.
        void RestoreThroughToolbar(TempleItem temple, System.Func<bool> restored, Requirement toll, string restoreTime = null)
        {
            var toolbox = _game.Toolbox;
            Assert.False(restored());
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            temple.OpenMainDialog();
            _game.RunUntil(() => toolbox.UserInterfacesManager.ActiveToolbar != null, 5);
            if (restoreTime != null)
                Assert.Equal(restoreTime, toolbox.UserInterfacesManager.ActiveToolbar.GameObject.GetComponent<BasicActionToolbarView>().TimerLabel.text);
            Click(toolbox.UserInterfacesManager.ActiveToolbar.GameObject.transform.Find("Button"));
            _game.RunUntil(() => restored() && !temple.IsBlocked, 10);

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
            Assert.Null(toolbox.UserInterfacesManager.ActiveToolbar);
        }

        // I3: the laboratory restored from its restore toolbar, which shows the admin data's
        // restore time (60 s).
        [Fact]
        public void RestoringTheLaboratorySpendsItsTollAndRestoresIt()
        {
            var laboratory = _game.Toolbox.DynamicData.LaboratoryItem;
            RestoreThroughToolbar(laboratory, () => laboratory.IsRestored, laboratory.LaboratoryType.TollForRestore[0], TimeUtils.FormatTime(60));
            Assert.NotNull(HostLoop.FindByPath("SceneObjectsMainParent/Totem(Clone)"));
        }

        // I5: the light temple restored from its restore toolbar; touched then, it opens its customise
        // dialog (K1).
        [Fact]
        public void RestoringTheLightTempleSpendsItsTollAndRestoresIt()
        {
            var temple = _game.Toolbox.DynamicData.LightTempleItem;
            RestoreThroughToolbar(temple, () => temple.IsRestored, temple.LightTempleType.TollForRestore[0]);
            Assert.NotNull(HostLoop.FindByPath("SceneObjectsMainParent/Totem(Clone)"));

            _game.Host(Start.Program.Tap("SceneObjectsMainParent/LightTemple(Clone)"));
            _game.Wait(1);
            Assert.NotNull(OpenDialog<CustomizeDialogController>());
            CloseDialogs();
        }

        // I7: the air temple restored from its restore toolbar (its totem stands under the temple).
        [Fact]
        public void RestoringTheAirTempleSpendsItsTollAndRestoresIt()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            RestoreThroughToolbar(temple, () => temple.IsRestored, temple.AirTempleType.RestoreCost[0]);
            Assert.NotNull(HostLoop.FindByPath("SceneObjectsMainParent/AirTemple(Clone)/Totem(Clone)"));
        }

        // I2: the library's dialog: the tea chip dragged onto the recipe is placed on the server's answer;
        // the learn button then assembles the tea and shows it as new.
        [Fact]
        public void PlacingTheRecipesChipLetsTheTeaBeLearned()
        {
            var toolbox = _game.Toolbox;
            var library = toolbox.DynamicData.LibraryItem;
            var tea = toolbox.DynamicData.TeaItems.Rows.Values.First();
            Assert.False(tea.IsOpened);
            var chip = toolbox.PlayerObserverData.TeaChipItems.Find(tea.TeaType.TeaChips[0]);

            var dialog = LibraryDialogController.CreateDialog(library, Assets.Arch.Mvc.Item.FindExistingController(library, typeof(LibraryController)));
            dialog.Instantiate();
            _game.RunUntil(() => dialog.DialogNowActive, 5);
            var view = dialog.GameObject.GetComponent<LibraryDialogLabels>();
            var cell = view.RightGrid.GetComponentsInChildren<TeaChipDragDropItemData>().First(d => d.TeaChip == chip).gameObject;
            _game.Host(Start.Program.Drag(cell, view.CentralGrid.gameObject));
            _game.RunUntil(() => chip.OnCentralPanel, 10);
            Click(view.ClaimButton);
            _game.RunUntil(() => tea.IsOpened, 10);

            Assert.NotNull(OpenDialog<NewItemOpenedDialogController>());
            // The learned tea hides the right panel (the recipe grid's page) and nothing else.
            Assert.False(view.RightGrid.transform.parent.parent.gameObject.activeSelf);
            Assert.True(dialog.GameObject.activeInHierarchy);
            toolbox.UserInterfacesManager.CloseAll();
            _game.RunUntil(() => IsClosed(dialog), 5);
        }

        // I6: the light temple's puzzle dialog: the piece dragged onto the puzzle is pasted on the
        // server's answer, then the reward button collects the puzzle's reward.
        [Fact]
        public void PastingThePuzzlesLastPieceLetsItsRewardBeCollected()
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.LightTempleItem;
            var puzzle = toolbox.DynamicData.LightTemplePuzzleItems.Rows.Values.First(p => !p.FullyCompleted && !p.IsAllPiecesPasted);
            var reward = puzzle.LightTemplePuzzleType.RewardForComplete[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);

            var dialog = LightTempleDialogController.CreateDialog(temple, Assets.Arch.Mvc.Item.FindExistingController(temple, typeof(LightTempleController)));
            dialog.Instantiate();
            var view = dialog.LightTempleDialogView;
            _game.RunUntil(() => dialog.DialogNowActive, 5);
            var piece = view.PuzzlePiecesHolder.GetComponentsInChildren<LightTemplePuzzlePieceDetailView>().First();
            _game.Host(Start.Program.Drag(piece.gameObject, view.CentralDropPanel.gameObject));
            _game.RunUntil(() => puzzle.IsAllPiecesPasted, 10);
            Click(view.ViewCollectRewardsButton);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 10);

            Assert.True(puzzle.FullyCompleted);
            dialog.Close();
            _game.RunUntil(() => IsClosed(dialog), 5);
        }

        AltarDialogController OpenAltarDialog(AltarItem altar)
        {
            var dialog = AltarDialogController.CreateDialog(altar, (AltarController)Assets.Arch.Mvc.Item.FindExistingController(altar, typeof(AltarController)));
            dialog.Instantiate();
            _game.RunUntil(() => dialog.DialogNowActive, 5);
            return dialog;
        }

        void EnsureCrystals(int count)
        {
            var crystals = _game.Toolbox.PlayerObserverData.ResourceItems.Find(_game.Toolbox.AdminData.ResourceTypes.CrystallsType);
            crystals.Count = System.Math.Max(crystals.Count, count);
        }

        void CloseDialogs()
        {
            _game.Toolbox.UserInterfacesManager.CloseAll();
            _game.Wait(1);
        }

        // I8: the altar's restore toolbar: the toll spent, the altar restored on the server's answer.
        [Fact]
        public void RestoringTheAltarSpendsTheTollAndCompletesIt()
        {
            var toolbox = _game.Toolbox;
            var altar = toolbox.DynamicData.AltarItem;
            Assert.Equal(StructureState.DESTROYED, altar.State);
            var toll = altar.Type.TollForRestore[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            ((AltarController)Assets.Arch.Mvc.Item.FindExistingController(altar, typeof(AltarController))).Interact(null);
            _game.RunUntil(() => toolbox.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(AltarRestoreToolbar)), 5);
            var toolbar = (AltarRestoreToolbar)toolbox.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(AltarRestoreToolbar));
            Click(((BasicActionToolbarView)typeof(BasicActionToolbarController).GetProperty("_view", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(toolbar)).Button);
            _game.RunUntil(() => altar.State == StructureState.COMPLETE && !altar.IsBlocked, 10);

            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
        }

        // I9: a gift of two keys from the altar's gifts panel: the keys spent, the server's new energy
        // shown.
        [Fact]
        public void MakingAGiftSpendsItAndShowsTheServersEnergy()
        {
            var altar = _game.Toolbox.DynamicData.AltarItem;
            var view = OpenAltarDialog(altar).GameObject.GetComponent<AltarDialogView>();
            var keys = _game.Toolbox.PlayerObserverData.ResourceItems.Find(view.MovingSubmenu.SelectedResource.ResourceType);
            var owned = keys.Count;
            try
            {
                Click(view.MovingSubmenu.PlusButton);
                Click(view.MovingSubmenu.MakeGiftButton);
                _game.RunUntil(() => keys.Count == owned - 2 && !altar.IsGiftsPanelBlocked, 10);
                Assert.Equal(Mathf.RoundToInt((float)altar.OwnProgressCapacityPercents * 100).ToString(), view.GiftPanelEnergyCounter.text);
            }
            finally
            {
                CloseDialogs();
            }
        }

        // I9, without the keys: the not-enough-resources dialog, and no gift sent.
        [Fact]
        public void MakingAGiftWithoutItShowsTheNotEnoughDialog()
        {
            var altar = _game.Toolbox.DynamicData.AltarItem;
            var view = OpenAltarDialog(altar).GameObject.GetComponent<AltarDialogView>();
            var keys = _game.Toolbox.PlayerObserverData.ResourceItems.Find(view.MovingSubmenu.SelectedResource.ResourceType);
            var owned = keys.Count;
            var energy = altar.OwnProgressCapacityPercents;
            keys.Count = 0;
            try
            {
                Click(view.MovingSubmenu.MakeGiftButton);
                _game.Wait(1);
                Assert.NotNull(HostLoop.FindByPath("UI Root/DialogsParent/RequirementNotEnoughDialog(Clone)"));
                Assert.False(altar.IsGiftsPanelBlocked);
                Assert.Equal(energy, altar.OwnProgressCapacityPercents);
            }
            finally
            {
                keys.Count = owned;
                CloseDialogs();
            }
        }

        // I9, with no keys at all: the gifts panel shows no keys and no energy for them.
        [Fact]
        public void TheGiftsPanelShowsNoEnergyForNoKeys()
        {
            var altar = _game.Toolbox.DynamicData.AltarItem;
            var keys = _game.Toolbox.PlayerObserverData.ResourceItems.Rows.Values.First(r => r.ResourceType.GenesisType == ResourceSubtypes.KEYS_RESOURCE);
            var owned = keys.Count;
            keys.Count = 0;
            try
            {
                var view = OpenAltarDialog(altar).GameObject.GetComponent<AltarDialogView>();
                Assert.Equal("0", view.MovingSubmenu.CountOfItemsLabel.text);
                Assert.Equal("0", view.MovingSubmenu.EnergyCountLabel.text);
            }
            finally
            {
                keys.Count = owned;
                CloseDialogs();
            }
        }

        // I10: the minigame started on the server's field; a step opens a cell for energy; an obstacle
        // removed for its requirement; the step onto a chest finishes the game, the chest to Tarsi.
        [Fact]
        public void PlayingTheAltarMinigameStepsRemovesAnObstacleAndFindsAChest()
        {
            var toolbox = _game.Toolbox;
            var altar = toolbox.DynamicData.AltarItem;
            var view = OpenAltarDialog(altar).GameObject.GetComponent<AltarDialogView>();
            var grid = Field<Transform>(view.MinigameField, "_clickableGridParent");
            try
            {
                Click(view.StartGameButton);
                if (view.ChestsLimitWindowObject.activeInHierarchy)
                {
                    Click(view.ChestsLimitPlayAnywayButton);
                }
                _game.RunUntil(() => altar.HasStartedGame && !altar.IsMinigameBlocked && grid.childCount > 0, 10);
                Assert.Equal("2_2", altar.MinigameCurrentCell);

                var energy = altar.OwnProgressCapacityPercents;
                Click(grid.Find("Collider_1_0").GetComponent<UIButton>());
                _game.RunUntil(() => altar.MinigameCurrentCell == "3_2", 5);
                Assert.Equal(energy - altar.Type.MinigameCellOpenCost, altar.OwnProgressCapacityPercents, 6);
                Click(grid.Find("Collider_-1_0").GetComponent<UIButton>());
                _game.RunUntil(() => altar.MinigameCurrentCell == "2_2", 5);

                var axes = toolbox.PlayerObserverData.ResourceItems.Find(altar.MinigameCells.Get("1_2").ObstacleRequirement.ResourceType);
                var owned = axes.Count;
                Click(grid.Find("Collider_-1_0").GetComponent<UIButton>());
                Assert.True(view.MinigameField.ObstacleDialogView.gameObject.activeInHierarchy);
                _game.Host(Start.Program.Drag(view.MinigameField.ObstacleDialogView.DragItem.gameObject, view.MinigameField.gameObject));
                _game.RunUntil(() => altar.MinigameCurrentCell == "1_2", 10);
                Assert.Equal(owned - 1, axes.Count);

                var chests = toolbox.PlayerObserverData.TarsiChestItems.Rows.Count;
                Click(grid.Find("Collider_1_-1").GetComponent<UIButton>());
                _game.RunUntil(() => !altar.HasStartedGame && !altar.IsMinigameBlocked, 10);
                Assert.True(view.FoundChestSubpanel.activeInHierarchy);
                Assert.Equal(chests + 1, toolbox.PlayerObserverData.TarsiChestItems.Rows.Count);
            }
            finally
            {
                CloseDialogs();
            }
        }

        // I11: minigame energy bought for crystals, and got by watching an ad (the ad network's
        // stand-in plays it at once).
        [Fact]
        public void BuyingOrWatchingAnAdGivesMinigameEnergy()
        {
            var toolbox = _game.Toolbox;
            var altar = toolbox.DynamicData.AltarItem;
            var crystals = new Requirement(toolbox.AdminData.ResourceTypes.CrystallsType, 1);
            var bought = altar.CurrentBuyEnergyObject;
            EnsureCrystals(bought.Cost[0].Count);
            var before = toolbox.RequirementsManager.CalculateOwnedCount(crystals, true);
            var energy = altar.OwnProgressCapacityPercents;

            altar.MinigameBuyEnergy();
            _game.RunUntil(() => !altar.IsMinigameBlocked && altar.OwnProgressCapacityPercents > energy, 10);
            Assert.Equal(energy + bought.EnergyCount, altar.OwnProgressCapacityPercents, 6);
            Assert.Equal(before - bought.Cost[0].Count, toolbox.RequirementsManager.CalculateOwnedCount(crystals, true));

            energy = altar.OwnProgressCapacityPercents;
            toolbox.ADsManager.ShowADs(ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy);
            _game.RunUntil(() => !altar.IsMinigameBlocked && altar.OwnProgressCapacityPercents > energy, 10);
            Assert.Equal(energy + altar.Type.AdvertisimentEnergyReward, altar.OwnProgressCapacityPercents, 6);
        }

        // I12: a chest from the queue to the Tarsi house's slot, opened, sped up for crystals and
        // taken with its reward; a chest in the queue burnt when its time is up.
        [Fact]
        public void OpeningAChestInTheTarsiHouseAndBurningOneFromTheQueue()
        {
            var toolbox = _game.Toolbox;
            var house = toolbox.DynamicData.TarsiHouseItem;
            var chests = toolbox.PlayerObserverData.TarsiChestItems;
            var slot = house.Slots.Keys.First();
            if (house.Slots[slot] <= 0)
            {
                house.TakeFromQueueChest(chests.SelectChestsInBurningQueue().First().Id, slot);
                _game.RunUntil(() => house.Slots[slot] > 0 && !house.IsBlocked, 10);
            }
            var chest = chests.Rows[house.Slots[slot]];
            var dialog = TarsiHouseDialogController.CreateDialog(house, (TarsiHouseController)Assets.Arch.Mvc.Item.FindExistingController(house, typeof(TarsiHouseController)));
            dialog.Instantiate();
            var view = dialog.GameObject.GetComponent<TarsiHouseDialogView>().Slots[0];
            try
            {
                Click(view.OpenButton);
                _game.RunUntil(() => chest.StartOpeningTime > 0 && !house.IsBlocked, 10);
                Assert.True(chest.OpeningTimeLeft > 0);
                EnsureCrystals(toolbox.AdminData.GameConstant.CalculateBoostCost(chest.OpeningTimeLeft));
                Click(Field<UIButton>(view.BoostButton, "_button"));
                _game.RunUntil(() => chest.OpeningTimeLeft <= 0 && !house.IsBlocked, 10);
                Click(view.Chest.Button);
                _game.RunUntil(() => !chests.Rows.ContainsKey(chest.Id), 10);
                Assert.NotNull(toolbox.UserInterfacesManager.FindAlreadyOpenDialog(typeof(RequirementRewardWindowDialogController)));
            }
            finally
            {
                CloseDialogs();
            }

            var queued = chests.SelectChestsInBurningQueue().First();
            house.StartBurnChest(queued.Id);
            _game.RunUntil(() => queued.StartBurnTime > 0, 10);
            house.FinishBurnChest(queued.Id);
            _game.RunUntil(() => !chests.Rows.ContainsKey(queued.Id) && !house.IsBlocked, 10);
        }

        // I13: the stele's dialog opens from the stele and closes by its button.
        [Fact]
        public void TheSteleOpensItsDialog()
        {
            var stele = _game.Toolbox.DynamicData.SteleItem;
            ((SteleController)Assets.Arch.Mvc.Item.FindExistingController(stele, typeof(SteleController))).Interact(null);
            var dialog = OpenDialog<SteleDialogController>();
            Assert.NotNull(dialog);
            Click(dialog.GameObject.GetComponent<SteleDialogView>().CloseButton);
            _game.RunUntil(() => IsClosed(dialog), 5);
        }

        // I19: the server's leaderboard planks kept by their sort type.
        [Fact]
        public void FetchedLeaderboardPlanksAreKeptByTheirSortType()
        {
            var leaderboard = _game.Toolbox.DynamicData.LeaderboardItem;
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LEADERBOARD, new LeaderboardMessage_Proto { Function = LeaderboardFunction.LEADERBOARD_FETCH, SortType = LeaderboardSortType.FRIEND_LIKE_SCORE });
            _game.RunUntil(() => leaderboard.Planks.ContainsKey(LeaderboardSortType.FRIEND_LIKE_SCORE), 10);
            Assert.Equal(_game.Server.OtherPlayers.Count, leaderboard.Planks[LeaderboardSortType.FRIEND_LIKE_SCORE].Count);
        }

        // I16: the wait dialog of a wheel that has left (what a tap on it opens; a stay lasts two
        // minutes): an ad watched brings its arrival the type's skip time earlier, and the speed-up
        // confirmed for crystals brings a new wheel now.
        [Fact]
        public void SpeedingUpTheWheelsArrivalBringsANewWheel()
        {
            var toolbox = _game.Toolbox;
            var wheel = toolbox.DynamicData.WheelOfFortuneItem;
            var arrived = 0;
            System.Action onArrived = () => arrived++;
            wheel.WheelIsArrived += onArrived;
            try
            {
                _game.RunUntil(() => !wheel.IsBlocked, 10);
                WheelOfFortuneWaitDialogController.CreateDialog(wheel).Instantiate();
                var dialog = OpenDialog<WheelOfFortuneWaitDialogController>();
                var view = dialog.GameObject.GetComponent<WheelOfFortuneWaitDialogView>();
                var start = wheel.StartTimeBetweenUse;
                Click(view.WatchAdsButton);
                _game.RunUntil(() => wheel.StartTimeBetweenUse != start && !wheel.IsBlocked, 10);
                Assert.Equal(start - _game.Server.AdminData.WheelOfFortuneType.TimeToSkipAfterAds, wheel.StartTimeBetweenUse);

                var crystals = new Requirement(toolbox.AdminData.ResourceTypes.CrystallsType, 1);
                var cost = toolbox.AdminData.GameConstant.CalculateBoostCost(wheel.TimeBeforeNextFreeUsage);
                EnsureCrystals(cost);
                var before = toolbox.RequirementsManager.CalculateOwnedCount(crystals, true);
                arrived = 0;
                Click(Field<UIButton>(view.BoostButton, "_button"));
                Click(Field<UIButton>(view.BoostButton, "_button"));
                _game.RunUntil(() => arrived == 1 && !wheel.IsBlocked, 10);
                Assert.True(wheel.TimeBeforeNextFreeUsage <= 0);
                Assert.Equal(before - cost, toolbox.RequirementsManager.CalculateOwnedCount(crystals, true));
                _game.RunUntil(() => IsClosed(dialog), 5);
            }
            finally
            {
                wheel.WheelIsArrived -= onArrived;
                CloseDialogs();
            }
        }
    }
}
