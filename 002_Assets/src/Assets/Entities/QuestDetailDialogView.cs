/*
 * Fields the quest detail controller fills: character icon and phrase, task grid with row prefab,
 * reward grid, cell prefab and claim button.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class QuestDetailDialogView : DialogView
    {
        [Header("Character")]
        public UISprite CharacterIcon;
        public UILabel CharacterPhraseLabel;

        [Header("Tasks")]
        public UIGrid TasksGrid;
        public GameObject TaskPrefab;

        [Header("Reward")]
        public UIGrid RewardsGrid;
        public GameObject RewardPrefab;
        public UIButton ClaimRewardButton;
    }
}
