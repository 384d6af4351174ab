/*
 * Indexes every recipe template by its Id and offers two searches over them. FindRecipeByResult
 * returns the first template whose rewards contain a given dish, optionally limited to one stage.
 * GetExperimentalRecipes lists the templates that belong to any stage, or to one chosen stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    public class KitchenRecipeTypes
    {
        public KitchenRecipeTypes(List<KitchenRecipeType_Proto> protos)
        {
            Rows = new Dictionary<int, KitchenRecipeType>();
            if (protos != null)
            {
                for (int i = 0; i < protos.Count; i++)
                {
                    var proto = protos[i];
                    // Dictionary.Add throws on a repeated Id, so proto ids must be unique; a null
                    // proto list leaves Rows empty.
                    Rows.Add(proto.Id, new KitchenRecipeType(proto));
                }
            }
        }

        public Dictionary<int, KitchenRecipeType> Rows { get; private set; }

        /// <summary>
        /// The default -1 searches every template, while any other value searches only templates
        /// with that StageId. Templates are visited in the dictionary's enumeration order, rewards
        /// are compared with ResourceType.Equals, and the first match wins; null means none
        /// matched.
        /// </summary>
        public KitchenRecipeType FindRecipeByResult(ResourceType dish, int stageTypeId=-1)
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                var item = Rows.ElementAt(i).Value;
                if (stageTypeId != -1)
                {
                    if (item.StageId == stageTypeId)
                    {
                        for (int j = 0; j < item.Reward.Count; j++)
                        {
                            var reward = item.Reward[j].ResourceType;
                            if (reward != null && reward.Equals(dish))
                                return item;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < item.Reward.Count; j++)
                    {
                        var reward = item.Reward[j].ResourceType;
                        if (reward != null && reward.Equals(dish))
                            return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only templates with a StageId above zero count here. A positive stageTypeId keeps those
        /// of that stage; the default 0 or a negative value returns all of them. For example,
        /// StageIds 0, 2 and 3 with stageTypeId 0 give the templates with 2 and 3.
        /// </summary>
        public List<KitchenRecipeType> GetExperimentalRecipes(int stageTypeId=0)
        {
            List<KitchenRecipeType> list = new List<KitchenRecipeType>();
            foreach (var item in Rows)
            {
                if (item.Value.StageId > 0)
                {
                    if (stageTypeId > 0)
                    {
                        if (item.Value.StageId == stageTypeId)
                        {
                            list.Add(item.Value);
                        }
                    }
                    else
                    {
                        list.Add(item.Value);
                    }
                }
            }
            return list;
        }
    }
}
