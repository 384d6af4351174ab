/*
 * Builds one order from its proto. It looks up the order type and owner in admin data, turns tolls
 * and rewards into requirements, and picks a random owner phrase. Cell finds the cell holding this
 * order through the global cell collection, and CanBeCompleted asks the requirements manager about
 * every toll.
 */
using Assets.Arch.Mvc;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class OrderItem : Item
    {
        public int Id { get; set; }

        public OrderType OrderType { get; private set; }

        public CharacterType Owner { get; private set; }

        public List<Requirement> TollToComplete { get; private set; }

        public List<Requirement> RewardForComplete { get; private set; }

        public string OwnerPhrase { get; private set; }

        public bool IsBlocked { get; private set; }

        public OrderCellItem Cell
        {
            get
            {
                // Searches the cells by this order's Id, so once OrderItems.Remove sets the cell's
                // OrderId to -1, no cell is found.
                return Toolbox.Instance.DynamicData.OrderCellItems.FindByOrderId(Id);
            }
        }

        public Requirement CoinsRewardPart
        {
            get
            {
                // Returns the first reward entry whose resource type is the admin coins type, or
                // null when the order pays no coins.
                return RewardForComplete.Find(e => e.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.CoinsType);
            }
        }

        public Requirement ExpirienceRewardPart
        {
            get
            {
                return RewardForComplete.Find(e => e.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType);
            }
        }

        public bool CanBeCompleted()
        {
            bool result = true;
            for (int i = 0; i < TollToComplete.Count; i++)
            {
                // The &= operator checks every toll without stopping early. The result is true
                // only when each toll is held, and an empty toll list gives true.
                result &= Toolbox.Instance.RequirementsManager.Has(TollToComplete[i]);
            }
            return result;
        }

        public OrderItem(OrderItem_Proto orderItem)
        {
            Id = orderItem.Id;
            // These indexers throw KeyNotFoundException if admin data lacks the type or character,
            // so admin data must be loaded first.
            OrderType = Toolbox.Instance.AdminData.OrderTypes.Rows[orderItem.Type];
            Owner = Toolbox.Instance.AdminData.CharacterTypes.Rows[orderItem.Character];
            RewardForComplete = new List<Requirement>();
            for (int i = 0; i < orderItem.RewardForPerformance.Count; i++)
            {
                RewardForComplete.Add(new Requirement(orderItem.RewardForPerformance[i]));
            }
            TollToComplete = new List<Requirement>();
            for (int i = 0; i < orderItem.TollForPerformance.Count; i++)
            {
                TollToComplete.Add(new Requirement(orderItem.TollForPerformance[i]));
            }

            // Integer Random.Range excludes its upper bound, so both indices are valid for
            // non-empty lists. With no tolls the index is 0 and TollToComplete[0] throws, so every
            // order needs at least one toll.
            int phraseIndex = UnityEngine.Random.Range(0, Toolbox.Instance.AdminData.OrderTreeType.OrderPhrases.Count);
            int requirementIndex = UnityEngine.Random.Range(0, TollToComplete.Count);
            string resourceTypeName = TollToComplete[requirementIndex].ResourceType.Name;
            // The phrase is a format string whose {0} receives the resource name. For example,
            // "Need {0}" with "Wood" gives "Need Wood".
            OwnerPhrase = String.Format(Toolbox.Instance.AdminData.OrderTreeType.OrderPhrases[phraseIndex], resourceTypeName);
        }

        public void CalculateDynamicData()
        {
            
        }
    }
}
