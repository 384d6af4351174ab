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

        // I15: the wheel's paid spin (the free spins are used), the server's cell, the reward collected.
        [Fact]
        public void SpinningTheWheelSpendsCrystalsAndCollectsTheCellTheServerChose()
        {
            var toolbox = _game.Toolbox;
            var wheel = toolbox.DynamicData.WheelOfFortuneItem;
            toolbox.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel = true;
            _game.RunUntil(() => wheel.IsWheelAwaliable && !wheel.IsBlocked, 20);
            var crystals = toolbox.AdminData.ResourceTypes.CrystallsType;
            var before = toolbox.RequirementsManager.CalculateOwnedCount(new Requirement(crystals, 1), true);
            var cost = wheel.CountOfRollAttemtsUsed + 1;

            wheel.OpenDialog();
            var dialog = OpenDialog<WheelOfFortuneDialogController>();
            Assert.NotNull(dialog);
            var view = dialog.GameObject.GetComponent<WheelOfFortuneDialogView>();
            _game.RunUntil(() => dialog.DialogNowActive, 5);
            Click(view.RotateForPaymentButton);
            Click(view.RotateForPaymentAcceptButton);
            _game.RunUntil(() => view.CollectRewardButton.gameObject.activeInHierarchy, 20);

            var reward = wheel.CellWithReward.Reward;
            var owned = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            Assert.Equal(before - cost, toolbox.RequirementsManager.CalculateOwnedCount(new Requirement(crystals, 1), true));
            Click(view.CollectRewardButton);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == owned + reward.Count, 10);
            Assert.Null(wheel.CellWithReward);
            dialog.Close();
            _game.RunUntil(() => IsClosed(dialog), 5);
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
        // marked for its reward and reported to the server (ACHIEVEMENT/COMPLETE_LEVEL).
        [Fact]
        public void ReachingAnAchievementLevelMakesItsRewardClaimable()
        {
            var toolbox = _game.Toolbox;
            var manager = toolbox.AchievementManager;
            var achievement = toolbox.PlayerObserverData.AchievementItems.Rows.Values.First(a => a.AchievementType.Id == manager.AchievementId_CollectEarthBed.AdminTypeId);
            var level = achievement.AchievementType.Levels[achievement.ClaimedLevel];
            Assert.False(achievement.CurrentLevelCanBeRewarded);

            manager.ChangeAchievementProgress(manager.AchievementId_CollectEarthBed, level.CountOfActivities - achievement.Progress);
            _game.Wait(1);

            Assert.True(achievement.CurrentLevelCanBeRewarded);
        }

        // I1: the library's restore toolbar button: the toll spent, the restoring started at the
        // server's time.
        [Fact]
        public void StartingTheLibrarysRestoreSpendsTheTollAndStartsItsTimer()
        {
            var toolbox = _game.Toolbox;
            var library = toolbox.DynamicData.LibraryItem;
            Assert.Equal(StructureState.DESTROYED, library.State);
            var toll = library.LibraryRoomType.TollForRestore[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(toll, true);

            library.StartRestoring();
            _game.RunUntil(() => library.State == StructureState.RESTORING && !library.IsBlocked, 10);

            Assert.True(library.StartTimeForRestore > 0);
            Assert.Equal(before - toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(toll, true));
        }
    }
}
