/*
 * Runs the achievement dialog for the room: two tabs list achievements still in progress or
 * already completed, counters show how many levels are open or claimed, and a label shows the
 * player's tea farm resource. Instantiate fills the dialog and links the tab clicks. Each tab
 * click stores the tab, recolours the tab buttons and refills the scroll list. That list is taken
 * from player data, filtered by Completed for the active tab and sorted so achievements with a
 * reward waiting come first. ClearDialog resets the scroll position and the tab to InProcess.
 */
using System.Linq;
using UnityEngine;
using Assets.NGUIUtils;

namespace Assets.Entities
{
    public class AchievementDialogController : DialogController
    {
        public enum Tabs
        {
            InProcess,
            Completed
        }

        /// <summary>
        /// Looked up again on every FillAchievement call, then given the filtered list and this
        /// controller as parent before it is initialised.
        /// </summary>
        public InfiniteAchievementScrollView AchievementStructureScrollData;
        /// <summary>
        /// Shared by UpdateTabs and FillAchievement; ClearDialog resets it to InProcess, so a
        /// reopened dialog starts on that tab.
        /// </summary>
        private Tabs _activeTab = Tabs.InProcess;

        private DialogView.Settings _dialogSettings = new DialogView.Settings(true, false);


        private AchievementDialogController(AchievementRoomItem item, Arch.Mvc.Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>(item.AchievementRoomType.PrefabForUIName);
        }

        /// <summary>
        /// Null when the base view is not an AchievementDialogView.
        /// </summary>
        private AchievementDialogView _view { get { return _uniView as AchievementDialogView; } }

        /// <summary>
        /// Only one dialog of this type is kept open: an open one is returned as is, still holding
        /// the item and parent it was built with, and the passed arguments go unused.
        /// </summary>
        public static AchievementDialogController CreateDialog(AchievementRoomItem item, Arch.Mvc.Controller parent)
        {
            AchievementDialogController dialog = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(AchievementDialogController)))
            {
                dialog = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(AchievementDialogController)) as AchievementDialogController;
            }
            else
            {
                dialog = new AchievementDialogController(item, parent);
            }
            return dialog;
        }

        public override bool Instantiate()
        {
            var instantiated = base.Instantiate();
            if (instantiated)
            {
                // Both steps run only when the base call reports success, so a failed instantiate
                // leaves no handlers attached.
                Fill(_dialogSettings);
                LinkEvents();
            }
            return instantiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view.InProcessTab.onClick.Add(new EventDelegate(() => SetActiveTab(Tabs.InProcess)));
            _view.CompletedTab.onClick.Add(new EventDelegate(() => SetActiveTab(Tabs.Completed)));
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            // Clear drops every handler on the tab buttons, including any added elsewhere, so
            // LinkEvents must run again before the tabs respond.
            _view.InProcessTab.onClick.Clear();
            _view.CompletedTab.onClick.Clear();
        }

        /// <summary>
        /// The click sound always plays and the chosen tab is always kept; the view is refreshed
        /// only when the dialog object exists, otherwise the tab takes effect on the next fill.
        /// </summary>
        public void SetActiveTab(Tabs tabToSelect)
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

            _activeTab = tabToSelect;
            if (GameObject != null)
            {
                UpdateTabs();
                FillAchievement();
            }
        }

        private void UpdateTabs()
        {
            // tabs 
            bool InProcess = _activeTab == Tabs.InProcess;
            bool Completed = _activeTab == Tabs.Completed;

            // The active tab is coloured as active and disabled so it cannot be clicked again,
            // while the other tab stays enabled.
            _view.InProcessTab.ColorizeButton(InProcess, UnityColorExt.DialogActiveTabBackgroundColor, UnityColorExt.InactiveDialogTabBackgroundColor);
            _view.InProcessTab.EnableButton(!InProcess);

            _view.InProcessLabel.color = InProcess ? UnityColorExt.DialogActiveTabTextColor : UnityColorExt.InactiveDialogTabTextColor;

            _view.CompletedTab.ColorizeButton(Completed, UnityColorExt.DialogActiveTabBackgroundColor, UnityColorExt.InactiveDialogTabBackgroundColor);
            _view.CompletedTab.EnableButton(!Completed);
            _view.CompletedLabel.color = Completed ? UnityColorExt.DialogActiveTabTextColor : UnityColorExt.InactiveDialogTabTextColor;
        }

        public void SetDropControllerForFarmScore(RequirementDropController dropController, Requirement reward)
        {
            // The drop flies toward the score label; only when it lands is the reward added and
            // the counters redrawn, so the label changes after the animation.
            dropController.DropComponent.BeginDropping(_view.ProgressScoreLabel.transform, 0, () => { Toolbox.Instance.RequirementsManager.Add(reward); FillDialog(); });
        }

        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            var itemTyped = ((AchievementRoomItem)Item);

            AchievementRoomType itemType = itemTyped.AchievementRoomType;

            _view.TitleView.Title.SetKey(itemType.Name);
            FillDialog();

            UpdateTabs();
            FillAchievement();
        }

        public void FillAchievement()
        {
            AchievementStructureScrollData = GameObject.GetComponentInChildren<InfiniteAchievementScrollView>();

            System.Collections.Generic.List<AchievementItem> achievements =
                Toolbox.Instance.PlayerObserverData.AchievementItems.Rows.Values.ToList();
            // Walks backwards so RemoveAt does not shift elements that have not been checked yet.
            for (int i = achievements.Count - 1; i >= 0; --i)
            {
                if (_activeTab == Tabs.InProcess)
                {
                    if (achievements[i].Completed)
                        achievements.RemoveAt(i);
                }
                else
                {
                    if (!achievements[i].Completed)
                        achievements.RemoveAt(i);
                }
            }
            // Puts rewardable achievements before the rest: for x rewardable and y not, CompareTo
            // gives 1 and times -1 gives -1, so x goes first. Ties give 0, and List.Sort is not
            // stable, so order within each group is not fixed.
            achievements.Sort((x, y) =>
            {
                if (x.CurrentLevelCanBeRewarded && y.CurrentLevelCanBeRewarded) return 0;
                else
                    return
                        x.CurrentLevelCanBeRewarded.CompareTo(y.CurrentLevelCanBeRewarded)*
                        -1;
            });

            AchievementStructureScrollData.AchievementElements = achievements;

            AchievementStructureScrollData.Parent = this;
            AchievementStructureScrollData.Init();
        }

        protected override void ClearDialog()
        {
            // Puts the scroll panel back at its start so the next opening shows the top of the
            // list.
            _view.AchievementScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
            _view.AchievementScrollView.transform.localPosition = new Vector3(0, 271, 0);

            _activeTab = Tabs.InProcess;
            base.ClearDialog();
        }

        public void FillDialog()
        {
            var itemTyped = ((AchievementRoomItem)Item);

            // Counts levels, not achievements: four types with three levels each give 12, and with
            // 5 levels claimed the tabs read 7 in progress and 5 completed.
            int countAll = Toolbox.Instance.AdminData.AchievementTypes.CountAllAchievements();
            int countCompleted = Toolbox.Instance.PlayerObserverData.AchievementItems.CountCompleteLevelsOfAchievement();

            // N0 formats with group separators and no decimals for the current culture.
            _view.InProcessLabel.text = string.Format(Localization.Get("Title_achievement_inprocess"), (countAll - countCompleted).ToString("N0"));
            _view.CompletedLabel.text = string.Format(Localization.Get("Title_achievement_completed"), countCompleted.ToString("N0"));

            _view.ProgressScoreLabel.text = CountCompletedTeaFarmScore().ToString("N0");
        }


        private int CountCompletedTeaFarmScore()
        {
            // A player without that resource gets 0.
            ResourceItem resourceItem = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(Toolbox.Instance.AdminData.ResourceTypes.TeaFarmType);
            if (resourceItem == null) return 0;

            return resourceItem.Count;
        }

        /// <summary>
        /// Sums the tea farm amount over the rewards of every level of every achievement the player
        /// has, whether claimed or not.
        /// </summary>
        private int CountAllTeaFarmScore()
        {
            int all = 0;

            foreach (var achievement in Toolbox.Instance.PlayerObserverData.AchievementItems.Rows)
            {
                foreach (var level in achievement.Value.AchievementType.Levels)
                {
                    foreach (var requirement in level.RewardResources)
                    {
                        if (requirement.ResourceType ==
                            Toolbox.Instance.AdminData.ResourceTypes.TeaFarmType)
                        {
                            all += requirement.Count;
                        }
                    }
                }
            }

            return all;
        }

        private void CloseWindow()
        {
            (Item as DialogItem).Close();
        }

        /// <summary>
        /// GetComponentsInChildren also returns the grid itself and deeper objects; the parent
        /// check keeps only direct children, so only those are destroyed.
        /// </summary>
        private void RemoveGridChildren(UIGrid grid)
        {
            Transform[] children = grid.GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].parent == grid.transform)
                {
                    NGUITools.Destroy(children[i].gameObject);
                }
            }
        }
    }
}
