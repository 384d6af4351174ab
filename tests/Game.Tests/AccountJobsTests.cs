using System.Linq;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Account and progress jobs (B4-B6, B8, C2, C4-C8): the settings dialog, the level up, the
    // quests and their talk, through the server stand-in and RPCDispatcher.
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

        // B6: another avatar picked in the profile's grid is set on the server's answer.
        [Fact]
        public void PickingAnotherAvatarSetsItOnTheServersAnswer()
        {
            var view = OpenSettings();
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var avatars = _game.Toolbox.AdminData.PlayerDataType.Avatars;
            var index = avatars.FindIndex(a => a != player.AvatarName);

            var cell = view.ProfileAvatarsGrid.GetComponentsInChildren<SettingsAvatarView>()[index];
            // The cells share one name, so the click goes to the object itself, as the host's click does.
            cell.Button.gameObject.SendMessage("OnClick");
            _game.RunUntil(() => player.AvatarName == avatars[index], 10);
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
        // button of a quest whose tasks are done drops its reward and closes the dialog.
        [Fact]
        public void ClaimingADoneQuestDropsItsReward()
        {
            var toolbox = _game.Toolbox;
            var quest = toolbox.PlayerObserverData.QuestItems.Rows.Values.First(q => q.IsAllTasksCompleted && !q.IsCompleted);
            var reward = quest.Reward[0];
            var before = toolbox.RequirementsManager.CalculateOwnedCount(reward, true);

            toolbox.OverlayMainPanel.QuestPanel.HandleOnCharIconClicked(quest);
            _game.RunUntil(() => quest.IsReviewed && Shown(QuestDialog + "/ClaimRewardButton"), 10);
            _game.Host(Start.Program.Click(QuestDialog + "/ClaimRewardButton"));
            _game.RunUntil(() => !Shown(QuestDialog), 10);

            Assert.Equal(before + reward.Count, toolbox.RequirementsManager.CalculateOwnedCount(reward, true));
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
            _game.RunUntil(() => Shown(QuestDialog) && HostLoop.FindByPath(QuestDialog + "/TasksGrid").transform.childCount == 1, 10);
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

            _game.Host(Start.Program.Click(QuestDialog + "/TasksGrid/TaskPrefab(Clone)/_giveResourcesButton"));
            _game.RunUntil(() => task.IsCompleted, 10);

            Assert.Equal(before - task.Toll.Count, toolbox.RequirementsManager.CalculateOwnedCount(task.Toll, true));
            CloseQuest();
        }

        // C6: without the resources the task asks for, the dialog offers no button to pay them.
        [Fact]
        public void AQuestTaskWithoutItsTollOffersNoPayButton()
        {
            OpenQuestWithPayTask((toll, owned) => toll > owned);

            Assert.False(Shown(QuestDialog + "/TasksGrid/TaskPrefab(Clone)/_giveResourcesButton"));
            CloseQuest();
        }

        // C2: experience up to the level's amount makes the panel ask for the level up; the server's
        // answer raises the level and shows the level-up dialog, whose confirm button gives its coins.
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
    }
}
