/*
 * Keeps the main panel's experience widget in step with player data: level label, "current/needed"
 * text, progress bar and avatar. Its profile and achievements buttons open the settings dialog on
 * the profile tab or the achievement dialog. Each Update checks whether experience has reached the
 * current level's amount and, if so, sends a single level-up request. The _isLevelUpRequested flag
 * guards that request until ServerAnswerLevelUp spends the experience, raises the level, adds the
 * new orders, shows the level-up dialog and calls Update again. InstantiateController must run
 * before LinkEvents, since the button wiring uses the panel it finds.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Message;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Controls the experience panel on the main panel: level, experience progress and avatar.
    /// When the experience reaches the amount of the current level, asks the server for the level up.
    /// </summary>
    public class ExpiriencePanelController : OverlayAbovePanelController
    {
        private MainPanelExpiriencePanel _panel;
        /// <summary>
        /// Set when the request is sent and cleared only in ServerAnswerLevelUp, so Updates made
        /// while waiting send nothing more. If no answer comes, no further request is sent.
        /// </summary>
        private bool _isLevelUpRequested;

        /// <summary>
        /// Built with no item, under the overlay main panel. It starts open, cannot be closed the
        /// regular way and does not close other interfaces when opened.
        /// </summary>
        public ExpiriencePanelController()
            : base(null, Toolbox.Instance.OverlayMainPanel)
        {
            Prefab = Resources.Load<GameObject>("MainPanelExpirience");
            IsOpen = true;
            CanNotBeClosedRegularWay = true;
            IsClosingOthers = false;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            _panel = GameObject.GetComponentInChildren<MainPanelExpiriencePanel>();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            // A newly set avatar triggers Update, so the avatar texture on the panel is refreshed.
            Toolbox.Instance.PlayerObserverData.PlayerData.OnAvatarWasSet += Update;

            _panel.ProfileButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                var settingsController = SettingsDialogController.CreateDialog(this);
                settingsController.SetActiveTab(SettingsDialogController.Tabs.Profile);
                settingsController.Instantiate();
            }));

            _panel.AchievementsButton.onClick.Add(new EventDelegate(() =>
            {
                var achievementRoom = Toolbox.Instance.DynamicData.AchievementRoomItem;
                // Without an achievement room item the button does nothing, not even the click
                // sound.
                if (achievementRoom != null)
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    AchievementDialogController.CreateDialog(achievementRoom, this).Instantiate();
                }
            }));
        }

        public override void UnLinkEvents()
        {
            // Clearing removes every handler on the two buttons, not only the ones LinkEvents
            // added.
            Toolbox.Instance.PlayerObserverData.PlayerData.OnAvatarWasSet -= Update;
            _panel.ProfileButton.onClick.Clear();
            _panel.AchievementsButton.onClick.Clear();
            base.UnLinkEvents();
        }

        public override void Update()
        {
            var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
            var experienceType = Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType;
            int experience = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(experienceType).Count;
            // The same amount is read again in ServerAnswerLevelUp and spent there.
            int experienceForLevel = playerData.GetExpirienceForLevel(0);

            _panel.LevelLabel.text = playerData.Level.ToString();
            _panel.ExpirienceLabel.text = experience + "/" + experienceForLevel;
            // For example, 150 of 200 gives 0.75 and 250 of 200 clamps to 1. A needed amount of 0
            // or less shows an empty bar instead of dividing by zero.
            _panel.Progress.value = experienceForLevel > 0 ? Mathf.Clamp01((float)experience / experienceForLevel) : 0f;
            _panel.Avatar.mainTexture = playerData.AsFriendableItem().Avatar;

            // A request needs all of these: not in friend mode, no request pending, enough
            // experience, and no resource of the experience's genesis type in the requirements
            // manager's additional queue.
            if (!Toolbox.Instance.isFriendModeActive && !_isLevelUpRequested && experience >= experienceForLevel
                && !Toolbox.Instance.RequirementsManager.IsAdditionalQueueContainsResourceOfType(new List<ResourceSubtypes> { experienceType.GenesisType }))
            {
                _isLevelUpRequested = true;
                LevelUpServerQuery();
            }

            base.Update();
        }

        /// <summary>
        /// The message carries only the function; the answer is handled by ServerAnswerLevelUp.
        /// </summary>
        private void LevelUpServerQuery()
        {
            var proto = new PlayerDataMessage_Proto();
            proto.Function = PlayerDataFunction.PLAYER_DATA_LEVEL_UP;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.PLAYER_DATA, proto);
        }

        /// <summary>
        /// The server raised the level: the experience of the passed level is spent, the orders
        /// of the new level are added and the level up dialog is shown.
        /// </summary>
        public void ServerAnswerLevelUp(List<OrderItem_Proto> newOrders, List<OrderTreeCellItem_Proto> newOrdersCells)
        {
            var toolbox = Toolbox.Instance;
            var playerData = toolbox.PlayerObserverData.PlayerData;
            // Read before Level++, so it is the passed level's amount. With 250 held and 200
            // needed, 200 is spent and 50 carries over.
            int passedLevelExperience = playerData.GetExpirienceForLevel(0);

            toolbox.RequirementsManager.Spend(new Requirement(toolbox.AdminData.ResourceTypes.ExpirienceType, passedLevelExperience));
            playerData.Level++;
            var levelData = toolbox.AdminData.PlayerDataType.GetLevelData(playerData.Level);

            // New order cells are added only when the order cell items already exist.
            if (toolbox.DynamicData.OrderCellItems != null)
            {
                toolbox.DynamicData.OrderCellItems.AddNewCellsServerAnswer(newOrdersCells, newOrders);
            }

            _isLevelUpRequested = false;
            // The pending flag is cleared and the hard UI block lifted before the dialog opens.
            toolbox.UserInterfacesManagerController.BlockHard(false);

            // A level with no level data gives rewards of 0 in both currencies.
            var dialog = PlayerLevelUpDialogController.CreateDialog(new LevelUpDialog(),
                levelData == null ? 0 : levelData.SoftCurrencyReward,
                levelData == null ? 0 : levelData.HardCurrencyReward);
            dialog.Instantiate();

            toolbox.OverlayMainPanel.SetChatButtonState();
            toolbox.ChatManager.TryToInit();
            // If the experience left over already reaches the next level's amount, this Update
            // sends another request.
            Update();
        }
    }
}
