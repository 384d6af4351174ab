/*
 * Tracks progress on one kitchen bonus quest. The constructor copies points and rewards from a
 * proto and looks up the quest's type by id in the admin table. AddPoint and
 * CalculateProgressBarPercent both measure Points against that type's TotalPoints.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class KitchenBonusQuestItem
    {
        /// <summary>
        /// Stays null if the proto's type id is not in the admin table; the constructor only logs
        /// that case.
        /// </summary>
        KitchenBonusQuestType _kitchenBonusQuestType;

        public KitchenBonusQuestItem(KitchenBonusQuestItem_Proto proto)
        {
            Points = proto.Points;
            if (!Toolbox.Instance.AdminData.KitchenBonusQuestTypes.Rows
                .TryGetValue(proto.Type, out _kitchenBonusQuestType))
            {
                SystemInformationController.Debug("Couldn't find KitchenBonusQuestType of Id: " + proto.Type);
            }
            
            Reward = new List<Requirement>();
            for (int i = 0; i < proto.Reward.Count; i++) {
                Reward.Add(new Requirement(proto.Reward[i]));
            }
        }

        public KitchenBonusQuestType KitchenBonusQuestType
        {
            get
            {
                return _kitchenBonusQuestType;
            }
        }

        public int Points {get; private set;}

        public List<Requirement> Reward {get; private set;}

        /// <summary>
        /// Adds only while below the cap, then clamps. With TotalPoints 10 and Points 8,
        /// AddPoint(5) reaches 13 and is cut back to 10.
        /// </summary>
        public void AddPoint(int amountPoint) {
            if (Points < KitchenBonusQuestType.TotalPoints) {
                Points += amountPoint;
            }
            if (Points > KitchenBonusQuestType.TotalPoints) {
                Points = KitchenBonusQuestType.TotalPoints;
            }
        }

        public float CalculateProgressBarPercent()
        {
            // The float cast avoids integer division, so 3 of 10 gives 0.3, a fraction rather than
            // a percentage.
            var result = (float)Points / KitchenBonusQuestType.TotalPoints;
            return result;
        }
    }
}
