/*
 * Holds a player's stock of one craft type. The constructor resolves the type from admin data, and
 * State summarizes how many of the type's requirements the player holds. FindLocationPointForCraft
 * looks for an opened location point that can drop a requirement the player is still short of.
 */
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public class CraftItem : Item, ICalculate
    {
        public CraftItem(CraftItem_Proto craftItem)
        {            
            if (craftItem == null)
            {
                craftItem = new CraftItem_Proto();                   
            }            

            Id = craftItem.Id;
            Count = craftItem.Count;
            // Dictionary indexer lookup: a Type missing from AdminData.CraftTypes throws
            // KeyNotFoundException.
            CraftType = ((Toolbox) Toolbox.Instance).AdminData.CraftTypes.Rows[craftItem.Type];
            FirstTimeCreated = craftItem.FirstTimeCreated;
        }

        public int Id { get; set; }

        public int Count { get; set; }

        public bool FirstTimeCreated { get; set; }

        public CraftType CraftType { get; private set; }

        public StateOfCraft State
        {
            get
            {
                // Counts the requirements whose own craft type the player holds at least one of;
                // FindItem yields a zero-count item when none is registered, so its result is not
                // null-checked. Example: 3 requirements with 2 held gives HAVE_ANY_CRAFTS; an
                // empty requirement list gives HAVE_NO_CRAFTS because the zero check comes first.
                int hasCraftType = 0;

                for (int i = 0; i < CraftType.CraftRequirement.Count; i++)
                {
                    if (CraftType.CraftRequirement[i].CraftType.FindItem().Count > 0)
                    {
                        hasCraftType += 1;
                    }
                }

                if (hasCraftType == 0)
                {
                    return StateOfCraft.HAVE_NO_CRAFTS;
                }
                else if (hasCraftType == CraftType.CraftRequirement.Count)
                {
                    return StateOfCraft.HAVE_ALL_CRAFTS;
                }

                return StateOfCraft.HAVE_ANY_CRAFTS;
            }
        }

        public void CalculateData()
        {
        }

        public LocationPointItem FindLocationPointForCraft()
        {
            LocationPointItem matched = null;

            for (int i = 0; i < Toolbox.Instance.DynamicData.LocationPointItems.Rows.Count; i++)
            {
                LocationPointItem currentLocationPoint = Toolbox.Instance.DynamicData.LocationPointItems.Rows.ElementAt(i).Value;
                if (currentLocationPoint.LocationPointType.IsOpened())
                {                
                    // A requirement is short when the held count is below its Count; the drop
                    // check uses a zero-count Requirement with the same type and element.
                    List<Requirement> tollForCreate = CraftType.CraftRequirement;
                    List<LocationPointItem> matches = new List<LocationPointItem>();
                    for (int t = 0; t < tollForCreate.Count; t++)
                    {
                        var item = tollForCreate[t];
                        var craftItem = item.CraftType.FindItem();

                        if (craftItem == null || (craftItem != null && craftItem.Count < item.Count))
                        {
                            for (int j = 0; j < currentLocationPoint.LocationPointType.AwaliableDrop.Count; j++)
                            {
                                if (currentLocationPoint.LocationPointType.AwaliableDrop[j].FindElementWithType(new Requirement(item.Type, item.Element, 0)) != null && matches.Find(e => e.Id == currentLocationPoint.Id) == null)
                                {
                                    matches.Add(currentLocationPoint);
                                }
                            }
                        }
                    }

                    // matches is rebuilt for each point and only ever holds that point, so the
                    // random pick is that point. Later points overwrite matched, so the result is
                    // the last opened matching point in Rows order, or null if none matches.
                    if (matches.Count > 0)
                    {                        
                        int randomIndex = Random.Range(0, matches.Count);
                        matched = matches[randomIndex];
                    }
                }
            }

            return matched;
        }

        public enum StateOfCraft
        {
            HAVE_ALL_CRAFTS = 1,
            HAVE_ANY_CRAFTS = 2,
            HAVE_NO_CRAFTS = 3
        }
    }
}
