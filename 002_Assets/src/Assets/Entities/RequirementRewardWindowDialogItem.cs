/*
 * Holds the rewards, the optional container data and an optional callback for the reward window,
 * which always uses a black background.
 */
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class RequirementRewardWindowDialogItem : DialogItem
    {
        public RequirementRewardWindowDialogItem(List<Requirement> rewards, RewardsData data, Action callback = null) :
            base(true, DialogItem.Background.GeneralBlack)
        {
            Rewards = rewards;
            // Data is never null: a missing value becomes an empty RewardsData, which makes the
            // window show the plain bag.
            Data = data == null ? new RewardsData() : data;
            Callback = callback;
        }

        public List<Requirement> Rewards
        {
            get;
            private set;
        }

        public RewardsData Data
        {
            get;
            private set;
        }

        public Action Callback
        {
            get;
            private set;
        }

        public class RewardsData
        {
            public TarsiChestType TarsiChestType { get; set; }
            public CeremonyTableItem Table { get; set; }
        }
    }
}
