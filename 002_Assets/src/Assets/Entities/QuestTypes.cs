/*
 * Builds a dictionary of QuestType wrappers keyed by each proto's Id. A null list leaves it empty,
 * and a duplicate Id makes Dictionary.Add throw.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    public class QuestTypes
    {
        public QuestTypes(List<QuestType_Proto> questTypes)
        {
            Rows = new Dictionary<long, QuestType>();

            if (questTypes != null)
            {
                for (int i = 0; i < questTypes.Count; i++)
                {
                    Rows.Add(questTypes[i].Id, new QuestType(questTypes[i]));
                }
            }
        }

        public Dictionary<long, QuestType> Rows { get; private set; }
    }
}
