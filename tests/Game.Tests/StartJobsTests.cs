using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs A1-A7: from the program's start to the main panel, through the server stand-in.
    [Collection("game")]
    public class StartJobsTests
    {
        readonly GameSession _game;

        public StartJobsTests(GameSession game)
        {
            _game = game;
        }

        [Fact]
        public void StartReachesTheMainPanelWithThePlayersData()
        {
            var toolbox = _game.Toolbox;
            Assert.True(toolbox.IsAutorisedOnServer);
            Assert.NotNull(toolbox.AdminData);
            Assert.NotNull(toolbox.DynamicData);
            Assert.NotNull(toolbox.SceneController);

            var panel = toolbox.OverlayMainPanel.View;
            Assert.True(panel.gameObject.activeInHierarchy);
            Assert.Equal("100", panel.MoneyPanel.CountLabel.text);
            Assert.Equal("10", panel.CrystalsPanel.CountLabel.text);
        }
    }
}
