using System.IO;
using System.Linq;
using Assets.Entities;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs A1-A8: from the program's start to the main panel, through the server stand-in.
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

        // A2: the bundles' loader, once destroyed (as the next loader destroys it), no longer sets its
        // progress bar.
        [Fact]
        public void ADestroyedBundlesLoaderStopsShowingItsProgress()
        {
            var loader = new BundleLoaderController();
            var bar = loader.GameObject.GetComponent<DefaultLoaderView>().CommonProgressBar;
            loader.Destroy();
            bar.value = 0.5f;

            _game.Wait(2);

            Assert.Equal(0.5f, bar.value);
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
            var served = JsonConvert.DeserializeObject<DynamicData_Proto>(_game.Server.PlayerDataJson);
            var toolbox = _game.Toolbox;
            foreach (var bed in served.BedItems)
            {
                Assert.True(toolbox.DynamicData.BedItems.Rows.ContainsKey(bed.Id));
            }
            var panel = toolbox.OverlayMainPanel.View;
            Assert.True(panel.gameObject.activeInHierarchy);
            var coins = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CoinsType);
            Assert.Equal(coins.Count.ToString(), panel.MoneyPanel.CountLabel.text);
            Assert.Equal(toolbox.PlayerObserverData.PlayerData.Level.ToString(), HostLoop.FindByPath("UI Root/MainPanel(Clone)").GetComponentInChildren<MainPanelExpiriencePanel>().LevelLabel.text);
        }

        // A8: a friend's farm comes from the server; the visiting panel's home button loads the
        // player's own farm again.
        [Fact]
        public void VisitingAFriendLoadsTheirFarmAndTheHomeButtonComesBack()
        {
            var toolbox = _game.Toolbox;
            var friend = new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = "2" }, Level = 1, Name = "Friend" });

            // What a friend card's visit button calls.
            toolbox.VisitFriend(friend, Toolbox.ActionType.None);
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            Assert.True(toolbox.isFriendModeActive);
            Assert.Same(friend, toolbox.PlayerObserverData.CurrentlyVisitingFriend);
            Assert.Single(HostLoop.FindByPath("UI Root").transform.Cast<Transform>(), t => t.name == "MainPanel(Clone)");

            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelVisitingFriend(Clone)/GoHomeButton"));
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
            _game.Wait(1); // the camera takes the home farm's size
            Assert.False(toolbox.isFriendModeActive);
            Assert.Null(toolbox.PlayerObserverData.CurrentlyVisitingFriend);
            Assert.Single(HostLoop.FindByPath("UI Root").transform.Cast<Transform>(), t => t.name == "MainPanel(Clone)");
        }

        // A5: a query answered under the server's technical work is held back and sent again after
        // the seconds the answer names, until the work is over; its real answer comes then.
        [Fact]
        public void AQueryAnsweredWithMaintenanceIsSentAgainLater()
        {
            var quests = _game.Toolbox.PlayerObserverData.QuestItems;
            var updated = false;
            System.Action onUpdated = () => updated = true;
            quests.OnUpdated += onUpdated;
            var clock = System.Diagnostics.Stopwatch.StartNew();

            _game.Server.StartMaintenance(2);
            quests.Fetch();
            _game.RunUntil(() => updated, 15);
            quests.OnUpdated -= onUpdated;

            Assert.True(clock.Elapsed.TotalSeconds >= 2);
        }

        // A5: with the server stopped, the lost-connection message shows and stays through a tap on
        // the field, and a query waits; once the server is back, the message's button connects and
        // logs in again, and the query goes out.
        [Fact]
        public void TheLostConnectionMessageConnectsAgainAndTheWaitingQueryGoesOut()
        {
            const string message = "UI Root/DialogsParent/PopupPanelTextAndButton(Clone)";
            var toolbox = _game.Toolbox;
            var quests = toolbox.PlayerObserverData.QuestItems;
            var updated = false;
            System.Action onUpdated = () => updated = true;
            quests.OnUpdated += onUpdated;

            _game.Server.Stop();
            _game.RunUntil(() => HostLoop.FindByPath(message) != null && !toolbox.IsAutorisedOnServer, 10);
            _game.Host(Start.Program.Tap("SceneObjectsMainParent/tf_altar_scene(Clone)"));
            _game.Wait(1);
            Assert.NotNull(HostLoop.FindByPath(message));
            quests.Fetch();
            _game.Wait(1);
            Assert.False(updated);

            _game.StartServerAgain();
            _game.Host(Start.Program.Click(message + "/Button"));
            _game.RunUntil(() => toolbox.IsAutorisedOnServer && updated && HostLoop.FindByPath(message) == null, 20);
            quests.OnUpdated -= onUpdated;
        }
    }
}
