using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class QuestDetailDialogView : DialogView
    {
        [Header("Character")]
        public UISprite CharacterIcon;
        public UILabel CharacterPhraseLabel;

        [Header("Tasks")]
        public List<QuestTaskDialogView> TaskViews;

        [Header("Reward")]
        public List<QuestRewardBigCellView> RewardViews;
        public UIButton ClaimRewardButton;
    }
}
