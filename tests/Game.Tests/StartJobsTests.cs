using System.IO;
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

        // A1: the first scene holds what the code looks up, and the Toolbox made the managers.
        [Fact]
        public void BootBuildsTheSceneAndTheManagers()
        {
            Assert.NotNull(HostLoop.FindByPath("UI Root/DialogsParent"));
            Assert.NotNull(HostLoop.FindByPath("UI Root/ParentForNVT"));
            Assert.NotNull(_game.Toolbox.UserInterfacesManager);
            Assert.NotNull(_game.Toolbox.MusicManager.AudioController);
        }

        // A2: the bundles came from the server stand-in, and the intro saved the player's name.
        [Fact]
        public void BundlesAreLoadedAndTheIntroIsPassed()
        {
            Assert.NotNull(AssetBundleLoader.GetAsset<GameObject>("tf_garden_bed_scene_earth"));
            Assert.Null(HostLoop.FindByPath("UI Root/GameIntro(Clone)"));
            Assert.False(PlayerPrefsData.IsFirstLaunch);
        }

        // A3, A4: connected to the server named in the settings, and logged in by the device.
        [Fact]
        public void TheClientIsConnectedAndAuthorised()
        {
            Assert.True(RPCDispatcher.Instance.IsConnected);
            Assert.True(_game.Toolbox.IsAutorisedOnServer);
        }

        // A6: the admin data downloaded over HTTP and deployed into types.
        [Fact]
        public void AdminDataIsDeployed()
        {
            var bedType = _game.Server.AdminData.BedTypes[0];
            Assert.Equal(bedType.Name, _game.Toolbox.AdminData.BedTypes.Rows[bedType.Id].Name);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "admin")));
        }

        // A7: the player's data deployed and shown on the main panel.
        [Fact]
        public void ThePlayersDataIsOnTheMainPanel()
        {
            Assert.NotEmpty(_game.Toolbox.DynamicData.BedItems.Rows);
            var panel = _game.Toolbox.OverlayMainPanel.View;
            Assert.True(panel.gameObject.activeInHierarchy);
            Assert.Equal("100", panel.MoneyPanel.CountLabel.text);
            Assert.Equal("10", panel.CrystalsPanel.CountLabel.text);
        }
    }
}
