/*
 * Shows a popup announcing an achievement level, with stars for the levels reached and the level's
 * localized name. InstantiateController does nothing when the parent has no game object; otherwise
 * it builds the panel, plays a sound and hooks a button that opens the achievement dialog for the
 * room item held in dynamic data. FillPanel first hides every filled star and then picks a layout
 * by the number of levels, three or one; any other count only gets the name.
 */
namespace Assets.Entities
{
    public class AchievementCompleteController : PopupPanelController
    {
        public AchievementCompleteController(AchievementItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent)
        {
            Prefab = UnityEngine.Resources.Load<UnityEngine.GameObject>("AchievementComplete");
        }

        public override void InstantiateController()
        {
            // Without a parent object there is nothing to attach to, so no sound is played and no
            // events are linked.
            if (Parent.GameObject == null) return;

            base.InstantiateController();

            MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Achive");

            LinkEvents();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // Only the first button found among the popup's children gets the handler.
            UIButton viewButton = GameObject.GetComponentInChildren<UIButton>();
            viewButton.onClick.Add(new EventDelegate(OpenDialog));
        }

        private void OpenDialog()
        {
            AchievementRoomItem item = Toolbox.Instance.DynamicData.AchievementRoomItem;
            // CreateDialog may hand back a dialog that is already open rather than a new one.
            AchievementDialogController dialog = AchievementDialogController.CreateDialog(item, this);
            dialog.Instantiate();
        }

        protected override void FillPanel()
        {
            AchievementItem item = (AchievementItem)Item;
            AchievementType tempItem = item.AchievementType;

            AchievementPopUpView achievementPopUpScript = GameObject.GetComponent<AchievementPopUpView>();
            for (int i = 0; i < achievementPopUpScript.LevelStars.Length; i++)
            {
                achievementPopUpScript.LevelStars[i].SetActive(false);
            }

            if (tempItem.Levels.Count == 3)
            {
                FillThreeLevelAchievement(item, achievementPopUpScript);
            }
            else if (tempItem.Levels.Count == 1)
            {
                FillOneLevelAchievement(item, achievementPopUpScript);
            }

            UILocalize numberTextLocalize = achievementPopUpScript.NameAchievement.GetComponent<UILocalize>();
            // Relies on LevelBasedOnProgress being at least 1, since the key is read at level
            // minus one; with three levels and progress at level 2, the name of Levels[1] is used.
            numberTextLocalize.key = item.AchievementType.Levels[item.LevelBasedOnProgress - 1].Name;
            // Turning the component off and on makes it apply the new key right away.
            numberTextLocalize.enabled = false;
            numberTextLocalize.enabled = true;
        }

        /// <summary>
        /// For progress reaching level 2 of 3, all three empty stars show and filled stars 0 and 1
        /// show, leaving star 2 empty.
        /// </summary>
        private void FillThreeLevelAchievement(AchievementItem item, AchievementPopUpView achievementPopUpScript)
        {
            for (int i = 0; i < item.AchievementType.Levels.Count; i++)
            {
                achievementPopUpScript.InactiveLevelStars[i].SetActive(true);

                if (item.LevelBasedOnProgress >= i + 1)
                {
                    achievementPopUpScript.LevelStars[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// Hides every empty star, then shows only slot 1, both empty and filled, so a single-level
        /// achievement shows one filled star.
        /// </summary>
        private void FillOneLevelAchievement(AchievementItem item, AchievementPopUpView achievementPopUpScript)
        {
            for (int i = 0; i < achievementPopUpScript.InactiveLevelStars.Length; i++)
            {
                achievementPopUpScript.InactiveLevelStars[i].SetActive(false);
            }

            achievementPopUpScript.InactiveLevelStars[1].SetActive(true);
            achievementPopUpScript.LevelStars[1].SetActive(true);
        }
    }
}
