using System.Linq;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Account and progress jobs (B1-B6, B8, C1-C8): the settings dialog and the social link, other
    // users' ids, the tutorial, the level up, the new item's share, the quests and their talk,
    // through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class AccountJobsTests
    {
        const string Settings = "UI Root/DialogsParent/SettingsDialog(Clone)";
        const string QuestDialog = "UI Root/DialogsParent/QuestDetailDialog(Clone)";

        readonly GameSession _game;

        public AccountJobsTests(GameSession game)
        {
            _game = game;
        }

        static bool Shown(string path)
        {
            var go = HostLoop.FindByPath(path);
            return go != null && go.activeInHierarchy;
        }

        SettingsDialogView OpenSettings()
        {
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/SettingsButton"));
            _game.RunUntil(() => Shown(Settings), 10);
            return HostLoop.FindByPath(Settings).GetComponent<SettingsDialogView>();
        }

        void CloseSettings()
        {
            _game.Host(Start.Program.Click(Settings + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(Settings), 10);
        }

        // B4: the main panel's settings button opens the dialog on its options tab, labels filled.
        [Fact]
        public void TheSettingsButtonOpensTheDialogWithThePlayersData()
        {
            var view = OpenSettings();
            var player = _game.Toolbox.PlayerObserverData.PlayerData;

            Assert.Equal(_game.Toolbox.VersionClientBuild, view.Version.text);
            Assert.Equal(player.Id, view.PlayerId.text);
            Assert.Equal(player.Nickname, view.ProfileNicknameInput.value);
            Assert.False(view.OptionsTabButton.isEnabled);
            Assert.True(view.OptionsObject.activeSelf);
            CloseSettings();
        }

        // B5: a new nickname confirmed goes to the server; its answer renames the player.
        [Fact]
        public void ConfirmingANewNicknameRenamesThePlayerOnTheServersAnswer()
        {
            var view = OpenSettings();
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var nickname = player.Nickname == "Gardener" ? "Farmer" : "Gardener";

            view.ProfileNicknameInput.value = "  " + nickname + "  ";
            _game.Host(Start.Program.Click(Settings + "/ProfileConfirmNicknameButton"));
            _game.RunUntil(() => player.Nickname == nickname, 10);

            Assert.Equal(nickname, view.ProfileNicknameInput.value);
            CloseSettings();
        }

        // B5: an empty nickname is refused before it is sent.
        [Fact]
        public void AnEmptyNicknameIsNotSent()
        {
            var view = OpenSettings();
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var nickname = player.Nickname;

            view.ProfileNicknameInput.value = "   ";
            _game.Host(Start.Program.Click(Settings + "/ProfileConfirmNicknameButton"));
            _game.Wait(1);

            Assert.Equal(nickname, player.Nickname);
            Assert.Equal(string.Empty, view.ProfileNicknameInput.value);
            CloseSettings();
        }

        // B6: another avatar picked in the profile's grid is set on the server's answer, and the open
        // dialog marks it; the HUD shows it.
        [Fact]
        public void PickingAnotherAvatarSetsItOnTheServersAnswer()
        {
            var view = OpenSettings();
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var avatars = _game.Toolbox.AdminData.PlayerDataType.Avatars;
            var index = avatars.FindIndex(a => a != player.AvatarName);

            // The avatars of the social networks logged in come first.
            var cells = view.ProfileAvatarsGrid.GetComponentsInChildren<SettingsAvatarView>();
            var cell = cells[cells.Length - avatars.Count + index];
            // The cells share one name, so the click goes to the object itself, as the host's click does.
            cell.Button.gameObject.SendMessage("OnClick");
            _game.RunUntil(() => player.AvatarName == avatars[index], 10);
            _game.RunUntil(() =>
            {
                var shown = view.ProfileAvatarsGrid.GetComponentsInChildren<SettingsAvatarView>();
                return shown.Count(x => x.IsSelectedObject.activeSelf) == 1 && shown[shown.Length - avatars.Count + index].IsSelectedObject.activeSelf;
            }, 10);
            Assert.Equal(avatars[index], HostLoop.FindByPath("UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelExpirience(Clone)/Button/Avatar").GetComponent<UITexture>().mainTexture.name);
            CloseSettings();
        }

        // B4: the options' and the community's link buttons open the pages the settings file names.
        [Fact]
        public void TheSettingsLinkButtonsOpenTheirPages()
        {
            OpenSettings();
            var opened = new System.Collections.Generic.List<string>();
            System.Action<string, string, LogType> listener = (text, stack, type) =>
            {
                if (text.StartsWith("OpenURL: ")) opened.Add(text.Substring("OpenURL: ".Length));
            };
            Application.logMessageReceived += listener;
            try
            {
                foreach (var button in new[] { "OptionsFAQButton", "OptionsSupportButton", "OptionsPrivacyPolicyButton", "OptionsTermOfUseButton", "CommunityTwitterButton", "CommunityFacebookButton", "CommunityInstagramButton", "CommunityYoutubeButton" })
                {
                    _game.Host(Start.Program.Click(Settings + "/" + button));
                }
            }
            finally
            {
                Application.logMessageReceived -= listener;
            }

            var settings = _game.Toolbox.Settings;
            Assert.Equal(new[] { settings.FAQUrl, settings.SupportUrl, settings.PrivacyPolicyUrl, settings.TermsOfUseUrl, settings.TwitterUrl, settings.FacebookUrl, settings.InstagramUrl, settings.YoutubeUrl }, opened);
            Assert.All(opened, x => Assert.StartsWith("https://", x));
            CloseSettings();
        }

        // B8: the options' music and sound buttons turn them off and on, kept in the preferences.
        [Fact]
        public void TheMusicAndSoundButtonsMuteAndUnmute()
        {
            var view = OpenSettings();

            _game.Host(Start.Program.Click(Settings + "/OptionsMusicButton"));
            Assert.False(PlayerPrefsData.IsMusicOn);
            Assert.True(SoundManager.IsMusicMuted());
            Assert.Equal(0f, view.OptionsMusicSlider.value);
            _game.Host(Start.Program.Click(Settings + "/OptionsSoundButton"));
            Assert.False(PlayerPrefsData.IsSoundOn);
            Assert.Equal(0f, view.OptionsSoundSlider.value);

            _game.Host(Start.Program.Click(Settings + "/OptionsMusicButton"));
            _game.Host(Start.Program.Click(Settings + "/OptionsSoundButton"));
            Assert.True(PlayerPrefsData.IsMusicOn);
            Assert.False(SoundManager.IsMusicMuted());
            Assert.True(PlayerPrefsData.IsSoundOn);
            Assert.Equal(1f, view.OptionsSoundSlider.value);
            CloseSettings();
        }

        // C4: a fetch asks the server for the player's quests and keeps what it answers.
        [Fact]
        public void FetchingQuestsKeepsTheServersQuests()
        {
            var quests = _game.Toolbox.PlayerObserverData.QuestItems;
            var updated = false;
            System.Action onUpdated = () => updated = true;
            quests.OnUpdated += onUpdated;
            quests.Fetch();
            _game.RunUntil(() => updated, 10);
            quests.OnUpdated -= onUpdated;

            var expected = _game.Server.ReadPlayerData().QuestItems.Select(q => q.Id).OrderBy(i => i);
            Assert.Equal(expected, quests.Rows.Keys.OrderBy(i => i));
        }

        // C5, C7: a quest's icon on the main panel marks it watched and opens its dialog; the claim
        // button of a quest whose tasks are done drops its reward and closes the dialog; the quests
        // fetched after the claim leave it out.
        [Fact]
        public void ClaimingADoneQuestDropsItsReward()
        {
            var toolbox = _game.Toolbox;
            var quest = toolbox.PlayerObserverData.QuestItems.Rows.Values.First(q => q.IsAllTasksCompleted && !q.IsCompleted);
            var reward = quest.Reward[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);

            toolbox.OverlayMainPanel.QuestPanel.HandleOnCharIconClicked(quest);
            _game.RunUntil(() => quest.IsReviewed && Shown(QuestDialog + "/ClaimRewardButton"), 10);
            var fetched = false;
            System.Action onFetched = () => fetched = true;
            toolbox.PlayerObserverData.QuestItems.OnUpdated += onFetched;
            _game.Host(Start.Program.Click(QuestDialog + "/ClaimRewardButton"));
            _game.RunUntil(() => !Shown(QuestDialog) && fetched, 10);
            toolbox.PlayerObserverData.QuestItems.OnUpdated -= onFetched;

            Assert.Equal(before + reward.Count, toolbox.RequirementsManager.CalculateOwnedCount(reward, true));
            Assert.True(quest.IsCompleted);
            Assert.DoesNotContain(quest.Id, toolbox.PlayerObserverData.QuestItems.Rows.Keys);
        }

        QuestItem OpenQuestWithPayTask(System.Func<int, int, bool> tollAgainstOwned)
        {
            var toolbox = _game.Toolbox;
            var quest = toolbox.PlayerObserverData.QuestItems.Rows.Values.First(q => q.GetActualTasks().Any(t =>
                t.TargetType == QuestTaskTarget.PayResource && !t.IsCompleted
                && tollAgainstOwned(t.Toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(t.Toll, true))));
            toolbox.OverlayMainPanel.QuestPanel.HandleOnCharIconClicked(quest);
            // The kept dialog drops the task views of the quest shown before at the frame's end.
            _game.Wait(0.1f);
            _game.RunUntil(() => Shown(QuestDialog) && HostLoop.FindByPath(QuestDialog + "/TasksGrid/ScrollView/TasksGrid").transform.childCount == 1, 10);
            return quest;
        }

        void CloseQuest()
        {
            _game.Host(Start.Program.Click(QuestDialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(QuestDialog), 10);
        }

        // C6: a task that asks for resources, paid from the quest's dialog, spends them and is done
        // on the server's answer.
        [Fact]
        public void PayingAQuestTaskSpendsItsTollOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var quest = OpenQuestWithPayTask((toll, owned) => toll <= owned);
            var task = quest.GetActualTasks()[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(task.Toll, true);

            _game.Host(Start.Program.Click(QuestDialog + "/TasksGrid/ScrollView/TasksGrid/TaskPrefab(Clone)/_giveResourcesButton"));
            _game.RunUntil(() => task.IsCompleted, 10);

            Assert.Equal(before - task.Toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(task.Toll, true));
            CloseQuest();
        }

        // C6: without the resources the task asks for, the dialog offers no button to pay them.
        [Fact]
        public void AQuestTaskWithoutItsTollOffersNoPayButton()
        {
            OpenQuestWithPayTask((toll, owned) => toll > owned);

            Assert.False(Shown(QuestDialog + "/TasksGrid/ScrollView/TasksGrid/TaskPrefab(Clone)/_giveResourcesButton"));
            CloseQuest();
        }

        // C2: experience up to the level's amount makes the panel ask for the level up; the server's
        // answer raises the level and shows the level-up dialog, whose share button shares the new
        // level (after the Facebook login) and whose confirm button gives its coins.
        [Fact]
        public void ReachingTheLevelsExperienceRaisesTheLevelOnTheServersAnswer()
        {
            var toolbox = _game.Toolbox;
            var player = toolbox.PlayerObserverData.PlayerData;
            var level = player.Level;
            var experience = toolbox.AdminData.ResourceTypes.ExpirienceType;
            var missing = player.GetExpirienceForLevel(0) - toolbox.PlayerObserverData.ResourceItems.Find(experience).Count;
            var coins = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CoinsType);

            toolbox.RequirementsManager.DropAndCollect(new Requirement(experience, missing), Vector3.zero, false);
            _game.RunUntil(() => player.Level == level + 1 && Shown("UI Root/DialogsParent/LevelUpDialog(Clone)"), 10);
            var panel = HostLoop.FindByPath("UI Root/DialogsParent/LevelUpDialog(Clone)").GetComponentInChildren<LevelUpDialogPanel>();
            Assert.Equal((level + 1).ToString(), panel.LevelLabel.text);

            var shared = new System.Collections.Generic.List<string>();
            System.Action<string, string, LogType> listener = (text, stack, type) =>
            {
                if (text.StartsWith("Facebook: shared ")) shared.Add(text);
            };
            Application.logMessageReceived += listener;
            try
            {
                panel.ShareButton.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => shared.Count > 0, 10);
            }
            finally
            {
                Application.logMessageReceived -= listener;
            }
            Assert.StartsWith("Facebook: shared http://share-host.example/share/level_up.jpg", shared.Single());
            toolbox.AllSocialNetworksManager.FacebookManager.LogOut();

            var expected = coins.Count + int.Parse(panel.CoinsCountLabel.text);
            _game.Host(Start.Program.Click(HostLoop.PathOf(panel.ConfirmButton.gameObject)));
            _game.RunUntil(() => !Shown("UI Root/DialogsParent/LevelUpDialog(Clone)") && coins.Count == expected, 10);
            Assert.Equal(expected.ToString(), toolbox.OverlayMainPanel.View.MoneyPanel.CountLabel.text);
        }

        // C8: a quest not yet seen whose type has a talk before it opens the characters' talk; its
        // next button ends the one phrase, and the quest's dialog follows.
        [Fact]
        public void ANewQuestWithATalkShowsTheTalkBeforeItsDialog()
        {
            const string talk = "UI Root/DialogsParent/CharacterTalkDialog(Clone)";
            var quest = _game.Toolbox.PlayerObserverData.QuestItems.Rows.Values.First(q => !q.IsReviewed && q.QuestType.TalkBefore.Count > 0);

            _game.Toolbox.OverlayMainPanel.QuestPanel.HandleOnCharIconClicked(quest);
            _game.RunUntil(() => Shown(talk) && quest.IsReviewed, 10);
            var view = HostLoop.FindByPath(talk).GetComponent<TalkDialogView>();
            Assert.Equal(quest.QuestType.TalkBefore[0].Phrase, HostLoop.FindByPath(talk + "/Phrase").GetComponent<UILabel>().text);
            Assert.Equal("1/1", HostLoop.FindByPath(talk + "/DialogsCounter").GetComponent<UILabel>().text);

            _game.Host(Start.Program.Click(HostLoop.PathOf(view.NextButton.gameObject)));
            _game.RunUntil(() => !Shown(talk) && Shown(QuestDialog), 10);
            CloseQuest();
        }
        // B1: the profile's Facebook button logs the player in and links the account on the server;
        // the first link's answer gives the reward the admin data sets and then marks the account
        // linked with no reward offered; a later link gives nothing.
        [Fact]
        public void TheFacebookButtonLinksTheAccountAndTheFirstLinkGivesItsReward()
        {
            var toolbox = _game.Toolbox;
            var flags = toolbox.PlayerObserverData.PlayerData.Flags;
            var reward = toolbox.AdminData.PlayerDataType.RewardForAutorisingInFacebook[0];
            var facebook = toolbox.AllSocialNetworksManager.FacebookManager;
            // A player who has never linked Facebook (an earlier share may have linked it).
            facebook.LogOut();
            flags.FirstTimeAuthorisedInFacebook = false;
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);
            var view = OpenSettings();

            _game.Host(Start.Program.Click(Settings + "/ProfileTabButton"));
            _game.Host(Start.Program.Click(Settings + "/ProfileFacebookButton"));
            _game.RunUntil(() => view.ProfileFacebookDoneObject.activeSelf && toolbox.RequirementsManager.CalculateOwnedCount(reward, true) == before + reward.Count, 10);
            Assert.True(flags.FirstTimeAuthorisedInFacebook);
            Assert.False(view.ProfileFacebookRewardObject.activeSelf);

            facebook.LogOut();
            Assert.False(view.ProfileFacebookDoneObject.activeSelf);
            // The marks follow the link's answer: once shown, the answer gave nothing.
            _game.Host(Start.Program.Click(Settings + "/ProfileFacebookButton"));
            _game.RunUntil(() => view.ProfileFacebookDoneObject.activeSelf, 10);
            Assert.Equal(before + reward.Count, toolbox.RequirementsManager.CalculateOwnedCount(reward, true));

            facebook.LogOut();
            CloseSettings();
        }

        // B1, B2: the main panel's Kongregate button signs in through the SDK, which links the account;
        // one that has a farm of its own asks which account to keep; the one chosen is loaded from the
        // server holding its link, so no first link's reward comes again, and the settings mark the
        // account linked with no reward offered. A new connection (a new session of the server) brings the
        // player's own farm back, where the account signed in asks again which to keep (closed here).
        [Fact]
        public void LinkingASocialAccountWithItsOwnFarmLetsThePlayerChooseOne()
        {
            const string dialog = "UI Root/DialogsParent/SelectAccountDialog(Clone)";
            var toolbox = _game.Toolbox;
            // The drops still flying land before the farm is loaded again.
            _game.Wait(3);
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/KongregateButton"));
            _game.RunUntil(() => Shown(dialog), 10);
            var view = HostLoop.FindByPath(dialog).GetComponent<SelectAccountDialogView>();
            Assert.Equal(toolbox.PlayerObserverData.PlayerData.Level.ToString(), view.FirstAccount.LevelLabel.text);
            // The level of the Kongregate account in the server's data.
            Assert.Equal("5", view.SecondAccount.LevelLabel.text);

            _game.Host(Start.Program.Click(HostLoop.PathOf(view.SecondAccount.SelectButton.gameObject)));
            _game.RunUntil(() => !Shown(dialog) && toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
            _game.RunUntil(() => toolbox.PlayerObserverData.PlayerData.Flags.FirstTimeAuthorisedInKongregate, 10);
            Assert.Equal(5, toolbox.PlayerObserverData.PlayerData.Level);
            Assert.Equal("700", toolbox.OverlayMainPanel.View.MoneyPanel.CountLabel.text);
            _game.Wait(3);
            // The crystals of the Kongregate account in the server's data.
            Assert.Equal(20, toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CrystallsType).Count);
            var settings = OpenSettings();
            _game.Host(Start.Program.Click(Settings + "/ProfileTabButton"));
            Assert.True(settings.ProfileKongregateDoneObject.activeSelf);
            Assert.False(settings.ProfileKongregateRewardObject.activeSelf);
            CloseSettings();

            RPCDispatcher.Instance.Stop();
            toolbox.CloseCurrentConnection();
            toolbox.GoHome();
            _game.RunUntil(() => toolbox.IsAutorisedOnServer && toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
            Assert.Equal(_game.Server.ReadPlayerData().PlayerDataItem.Level, toolbox.PlayerObserverData.PlayerData.Level);
            _game.RunUntil(() => Shown(dialog), 10);
            toolbox.UserInterfacesManager.CloseAll();
            _game.Wait(1);
        }

        // B3: a helper known by their inner id is resolved by the server (their ids of the player's
        // social networks, then their data) and joins the recent helpers.
        [Fact]
        public void AHelpersIdIsResolvedByTheServerIntoTheRecentHelpers()
        {
            var friends = _game.Toolbox.FriendsManager;
            var time = Assets.Common.TimeUtils.CalculateNowTime();
            FriendableItem added = null;
            System.Action<FriendableItem, FriendableItem> onUpdate = (item, removed) => added = item ?? added;
            friends.OnUpdateRecentHelpersList += onUpdate;

            friends.AddToRecentHelpers("2", time, FriendHelpType.FRIEND_HELP_RESTORE_PLANT);
            _game.RunUntil(() => added != null, 10);
            friends.OnUpdateRecentHelpersList -= onUpdate;

            Assert.Equal("Neighbour", added.Name);
            Assert.Equal(time, ((ExtendedHelpFriendableItem)added).TimeOfHelp);
        }

        // C1: an action of the player's stage, confirmed by the server (as the zone's opening answer
        // confirms it), moves the player to the sequence's next stage, an action of another stage asks
        // nothing; a stage that only tells something shows its talk (the tea's intro with its dialog)
        // and moves on when the talk's next button closes it; the roadside sale made as the player
        // makes it moves on to the last stage, which leaves the tutorial.
        [Fact]
        public void TheTutorialsStagesAreConfirmedUpToItsEnd()
        {
            const string talk = "UI Root/DialogsParent/CharacterTalkDialog(Clone)";
            var tutorial = _game.Toolbox.TutorialManager;
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var done = player.TutorialStage;
            var shop = _game.Toolbox.DynamicData.RoadsideShopItem;
            RoadsideShopDialogView view = null;
            RoadsideShopCellItem cell = null;
            Assert.True(tutorial.IsTutorialComplete);
            System.Action<TutorialStageName, TutorialStageName> confirmed = (stage, next) =>
            {
                player.TutorialStage = (int)stage;
                Assert.True(tutorial.IsTutorialStageNow);
                tutorial.ActionConfirmedByServer(stage);
                _game.RunUntil(() => player.TutorialStageData.Id == next, 10);
            };
            System.Action<TutorialStageName> told = next =>
            {
                _game.RunUntil(() => Shown(talk) && HostLoop.FindByPath(talk + "/Phrase").GetComponent<UILabel>().text == player.TutorialStageData.Id.ToString(), 10);
                _game.Host(Start.Program.Click(talk + "/NextButton"));
                _game.RunUntil(() => player.TutorialStageData.Id == next, 10);
            };
            try
            {
                player.TutorialStage = (int)TutorialStageName.Tutorial_ZoneOpen;
                tutorial.ActionConfirmedByServer(TutorialStageName.Tutorial_BedPlant_1);
                Assert.False(tutorial.WaitingForConfirmingSwitchStage);
                confirmed(TutorialStageName.Tutorial_ZoneOpen, TutorialStageName.Tutorial_CoreTutorialComplete);
                told(TutorialStageName.Tutorial_LocationResearchStart);

                confirmed(TutorialStageName.Tutorial_QuestComplete_1, TutorialStageName.Tutorial_ThereIsTheKitchen);
                told(TutorialStageName.Tutorial_TeaIntro_2);
                Assert.True(Shown("UI Root/DialogsParent/TutorialTeaIntro_2(Clone)"));
                told(TutorialStageName.Tutorial_LibraryRestore);
                Assert.False(Shown("UI Root/DialogsParent/TutorialTeaIntro_2(Clone)"));

                // The sale as the player makes it: the silo's first goods put on sale in an empty cell.
                player.TutorialStage = (int)TutorialStageName.Tutorial_RoadsideshopSellItem;
                (Assets.Arch.Mvc.Item.FindExistingController(shop) as RoadsideShopController).Interact(null);
                _game.Wait(0.5f);
                view = Object.FindObjectOfType<RoadsideShopDialogView>();
                cell = shop.Cells.First(c => c.State == RoadsideShopCellState.EMPTY);
                view.ResourceGrid.GetComponentsInChildren<RoadsideShopCellView>().First(c => c.GetComponent<RoadsideShopCellDropContainer>().CellItem == cell).EmptyCell.Button.gameObject.SendMessage("OnClick");
                view.PopUpPanel.SiloGrid.GetComponentInChildren<BarnStockGridItem>().gameObject.SendMessage("OnClick");
                if (view.PopUpPanel.SalePanel.AdvertSwitcher.GetState())
                {
                    view.PopUpPanel.SalePanel.AdvertSwitcher.transform.Find("_tumblerButton").gameObject.SendMessage("OnClick");
                }
                view.PopUpPanel.SalePanel.SendButton.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => player.TutorialStageData.Id == TutorialStageName.Tutorial_ThereIsTheMarket, 10);
                told(TutorialStageName.Tutorial_TutorialComplete);
                _game.RunUntil(() => !Shown(talk), 10);
                Assert.False(tutorial.IsTutorialStageNow);
            }
            finally
            {
                player.TutorialStage = done;
                if (cell != null && cell.State == RoadsideShopCellState.FULL)
                {
                    // The goods taken back, so the cell is empty again for the trade jobs.
                    view.ResourceGrid.GetComponentsInChildren<RoadsideShopCellView>().First(c => c.GetComponent<RoadsideShopCellDropContainer>().CellItem == cell).FullCell.Button.gameObject.SendMessage("OnClick");
                    view.SettingsPanel.CleanButton.gameObject.SendMessage("OnClick");
                    _game.RunUntil(() => cell.State == RoadsideShopCellState.EMPTY && !cell.IsBlocked, 20);
                }
                _game.Toolbox.UserInterfacesManager.CloseAll();
                _game.Wait(1);
            }
        }

        // C3: the dialog of a new tea recipe (as the library opens it); its share button logs in to
        // Facebook first and then shares the news.
        [Fact]
        public void TheNewRecipesShareButtonLogsInToFacebookAndShares()
        {
            const string dialog = "UI Root/DialogsParent/NewItemOpenedDialog(Clone)";
            var toolbox = _game.Toolbox;
            var tea = toolbox.AdminData.TeaTypes.Rows.Values.First();
            var finished = false;
            NewItemOpenedDialogController.CreateDialog(new NewItemOpenedItem(NewItemOpenedItem.Type.TeaRecipe, tea.Name, tea.PrefabForUIName, () => finished = true), toolbox.UserInterfacesManagerController).Instantiate();
            _game.RunUntil(() => Shown(dialog), 10);
            var view = HostLoop.FindByPath(dialog).GetComponent<NewItemOpenedView>();
            Assert.Equal(tea.Name, view.NameLabel.key);

            _game.Host(Start.Program.Click(HostLoop.PathOf(view.ShareButton.gameObject)));
            Assert.True(toolbox.AllSocialNetworksManager.FacebookManager.IsLoggedIn());
            _game.RunUntil(() => toolbox.PlayerObserverData.PlayerData.Flags.FirstTimeAuthorisedInFacebook, 10);

            toolbox.AllSocialNetworksManager.FacebookManager.LogOut();
            _game.Host(Start.Program.Click(HostLoop.PathOf(view.DoActionButton.gameObject)));
            _game.RunUntil(() => !Shown(dialog) && finished, 10);
        }
    }
}
