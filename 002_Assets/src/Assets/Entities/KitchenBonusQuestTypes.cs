/*
 * Builds the table of bonus quest types keyed by Id, which KitchenBonusQuestItem uses to look up
 * its type. A null list yields an empty table.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class KitchenBonusQuestTypes
    {
        public KitchenBonusQuestTypes(List<KitchenBonusQuestType_Proto> protos)
        {
            Rows = new Dictionary<int, KitchenBonusQuestType>();
            if (protos != null)
            {
                for (int i = 0; i < protos.Count; i++)
                {
                    KitchenBonusQuestType_Proto proto = protos[i];
                    // Dictionary.Add throws ArgumentException if two protos share an Id.
                    Rows.Add(proto.Id, new KitchenBonusQuestType(proto));
                }
            }
        }

        public Dictionary<int, KitchenBonusQuestType> Rows { get; private set; }
    }
}
