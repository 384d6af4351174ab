/*
 * Static definition of a craft, built from a proto: its buffs, level, name, UI sprite and the
 * requirements needed to create it. Equality and hashing use Id only, so two instances with the
 * same Id compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class CraftType : Type
    {
        public CraftType(CraftType_Proto craftType)
        {          
            if (craftType == null)
            {
                craftType = new CraftType_Proto();
            }

            Buffs = new List<BuffType>();
            for (int i = 0; i < craftType.Buffs.Count; i++)
            {
                Buffs.Add(new BuffType(craftType.Buffs[i]));
            }

            Id = craftType.Id;
            ElementLevel = craftType.Level;
            Name = craftType.Name;
            PrefabForUIName = craftType.SpriteForUI;

            CraftRequirement = new List<Requirement>();
            for (int i = 0; i < craftType.TollForCreate.Count; i++)
            {
                CraftRequirement.Add(new Requirement(craftType.TollForCreate[i]));
            }
        }

        public int Id { get; set; }

        public List<Requirement> CraftRequirement { get; set; }

        public List<BuffType> Buffs { get; set; }

        public int ElementLevel { get; set; }

        public string Description { get; set; }

        public static string HiddenPrefabName = "Elements_dark";

        public CraftItem FindItem()
        {
            // Scans the player's items for one whose CraftType == this. With no match it returns
            // an unregistered zero-count item from Create rather than adding one to Rows, unlike
            // CraftItems.Find.
            for (int i = 0; i < Toolbox.Instance.PlayerObserverData.CraftItems.Rows.Count; i++)
            {
                if (Toolbox.Instance.PlayerObserverData.CraftItems.Rows.ElementAt(i).Value.CraftType == this)
                {
                    return Toolbox.Instance.PlayerObserverData.CraftItems.Rows.ElementAt(i).Value;
                }
            }

            return Create();
        }

        public CraftItem Create()
        {
            // The CraftItem constructor re-resolves the type from AdminData.CraftTypes by Id, so
            // this Id must exist there; the proto's own Id is left at its default.
            CraftItem_Proto item = new CraftItem_Proto();
            item.Type = Id;
            item.Count = 0;
            item.FirstTimeCreated = false;

            return new CraftItem(item);
        }

        public override bool Equals(object obj)
        {
            // obj must be null or a CraftType; any other type makes the cast throw
            // InvalidCastException.
            return obj != null ? Id == ((CraftType)obj).Id : false;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
