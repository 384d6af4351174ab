using System.Linq;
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

        void Click(Component control)
        {
            _game.Host(Start.Program.Click(HostLoop.PathOf(control.gameObject)));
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
            Click(view.RotateForPaymentButton);
            Click(view.RotateForPaymentAcceptButton);
            _game.RunUntil(() => view.CollectRewardButton.gameObject.activeInHierarchy, 20);

            var reward = wheel.CellWithReward.Reward;
            var owned = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            Assert.Equal(before - cost, toolbox.RequirementsManager.CalculateOwnedCount(new Requirement(crystals, 1), true));
            Click(view.CollectRewardButton);
            _game.RunUntil(() => toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == owned + reward.Count, 10);
            Assert.Null(wheel.CellWithReward);
            Click(view.TitleView.CloseButton);
        }
    }
}
