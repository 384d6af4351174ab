/*
 * Describes a recipe template built from admin data: its rewards, its cell slots, its stage and
 * its difficulty. The display name and UI prefab come from the first reward that is a KITCHEN_DISH
 * resource. Making time is read from the shared kitchen configuration according to difficulty.
 * FindFirstRewardByAnySubtype is the static search that both derived properties use, and Equals
 * treats two templates as the same only when both Id and Difficulty match.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class KitchenRecipeType : Type
    {
        public KitchenRecipeType(KitchenRecipeType_Proto proto)
        {
            Id = proto.Id;
            // This writes the base class's property, which the PrefabForUIName declared below
            // hides. A KitchenRecipeType reference therefore reads the reward-derived name, while
            // a Type reference reads this stored value.
            base.PrefabForUIName = proto.PrefabForUI;

            Reward = new List<Requirement>();
            // A missing reward list or cell-type list in the proto leaves an empty list rather
            // than null.
            if (proto.Reward != null)
            {
                for (var i = 0; i < proto.Reward.Count; i++)
                {
                    Reward.Add(new Requirement(proto.Reward[i]));
                }
            }

            CellTypes = new List<KitchenRecipeCellType>();
            if (proto.CellTypes != null)
            {
                for (int i = 0; i < proto.CellTypes.Count; i++)
                {
                    CellTypes.Add(new KitchenRecipeCellType(proto.CellTypes[i]));
                }
            }

            StageId = proto.StageId;
            Difficulty = proto.Difficulty;

        }


        public int Id { get; private set; }
        public List<Requirement> Reward { get; private set; }
        public int StageId { get; private set; }

        public string Name
        {
            get
            {
                // По идеи в Reward всегда лежат рецепты только для Salad или Dish
                // но мы подстрахуемся и проверим это
                Requirement requirement = FindFirstRewardByAnySubtype(Reward, ResourceSubtypes.KITCHEN_DISH, ResourceSubtypes.KITCHEN_DISH);

                // KITCHEN_DISH is passed twice, so only that one subtype matches. With no such
                // reward, the name is the literal Error.
                return requirement != null
                    ? requirement.ResourceType.Name
                    : "Error";
            }
        }
        public string PrefabForUIName
        {
            get
            {
                // По идеи в Reward всегда лежат рецепты только для Salad или Dish
                // но мы подстрахуемся и проверим это
                Requirement requirement = FindFirstRewardByAnySubtype(Reward, ResourceSubtypes.KITCHEN_DISH, ResourceSubtypes.KITCHEN_DISH);

                // Uses the same lookup as Name, and likewise falls back to Error when there is no
                // dish reward.
                return requirement != null
                    ? requirement.ResourceType.PrefabForUIName
                    : "Error";
            }
        }

        public int TimeForMaking
        {
            get
            {
                // Stays -1 for any Difficulty other than easy, middle or hard.
                int time = -1;
                var kitchenType = MonoSingleton<Toolbox>.Instance.AdminData.KitchenType;
                // Easy, middle and hard map to the one-, two- and three-star times of the single
                // KitchenType in admin data.
                switch (Difficulty)
                {
                    case OrderSubtype.ORDER_EASY:
                        time = kitchenType.TimeForMakingOneStar;
                        break;
                    case OrderSubtype.ORDER_MIDDLE:
                        time = kitchenType.TimeForMakingTwoStar;
                        break;
                    case OrderSubtype.ORDER_HARD:
                        time = kitchenType.TimeForMakingThreeStar;
                        break;
                }
                return time;
            }
        }

        public OrderSubtype Difficulty { get; private set; }

        public List<KitchenRecipeCellType> CellTypes { get; private set; }

        /// <summary>
        /// Returns the first cell type whose Number matches. On a miss it logs an error and returns
        /// null, so callers must check the result.
        /// </summary>
        public KitchenRecipeCellType GetCellTypeByNumber(int number)
        {
            KitchenRecipeCellType cellType = null;
            for (int i = 0; i < CellTypes.Count; i++)
            {
                if (CellTypes[i].Number == number)
                {
                    cellType = CellTypes[i];
                    break;
                }
            }
            if (cellType == null)
            {
                Debug.LogError("KitchenRecipeType: the requested number was not found");
            }
            return cellType;
        }

        /// <summary>
        /// Returns the first reward, in list order, whose resource type is non-null and whose
        /// GenesisType equals any of the given subtypes. Null rewards, null subtypes or no match
        /// all give null.
        /// </summary>
        public static Requirement FindFirstRewardByAnySubtype(
            List<Requirement> rewards, params ResourceSubtypes[] genesisTypes)
        {
            Requirement requirement = null;
            if (rewards != null)
            {
                requirement = rewards.Find(item =>
                {
                    var resourceType = item.ResourceType;
                    if (resourceType != null && genesisTypes != null)
                    {
                        for (int i = 0; i < genesisTypes.Length; i++)
                        {
                            if (resourceType.GenesisType == genesisTypes[i])
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                });
            }

            return requirement;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var item = obj as KitchenRecipeType;
            if (item == null)
            {
                return false;
            }

            // Two templates with the same Id but a different Difficulty count as different.
            return item.Id == Id && item.Difficulty == Difficulty;
        }

        public override int GetHashCode()
        {
            // Hashing only Id keeps equal templates on equal hashes; templates that differ only in
            // Difficulty share a hash.
            return Id;
        }
    }
}
