/*
 * Describes one tea from admin data, copied from its proto: chip type ids, subtype, prefab names,
 * description, unlock level and what it produces. Its computed members read shared game state on
 * every access. TeaChips resolves ids through the chip type table, HasRecipe searches the player's
 * recipes, and the level checks compare against the player's current level.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public class TeaType : Assets.Arch.Mvc.Type
    {
        // Чайные ингридиенты, используемые в этом Чае
        public List<int> TeaChipsId
        {
            get;
            set;
        }
        public TeaSubtype TeaSubtype
        {
            get;
            set;
        }
        public String PrefabForSceneName
        {
            get;
            set;
        }
        public String Description
        {
            get;
            set;
        }
        public Int32 AvaliableOnLevel
        {
            get;
            set;
        }
        public Int32 Id
        {
            get;
            set;
        }
        public ProducibleType ProducingTea
        {
            get;
            set;
        }

        public List<TeaChipType> TeaChips
        {
            get
            {
                List<TeaChipType> TeaChips = new List<TeaChipType>();
                for(int teaChips = 0; teaChips < TeaChipsId.Count; teaChips++)
                {
                    // The indexer throws KeyNotFoundException when an id is absent from the chip
                    // type table, and a new list is built on each read.
                    TeaChips.Add(Toolbox.Instance.AdminData.TeaChipTypes.Rows[TeaChipsId[teaChips]]);
                }
                return TeaChips;
            }
        }

        public Boolean HasRecipe
        {
            get
            {
                for (Int32 i = 0; i < Toolbox.Instance.DynamicData.TeaItems.Rows.Count; i++)
                {
                    // Matches by Name, not by Id, and returns true as soon as any recipe of a
                    // same-named tea is opened.
                    if (Toolbox.Instance.DynamicData.TeaItems.Rows.ElementAt(i).Value.TeaType.Name == Name)
                    {
                        if (Toolbox.Instance.DynamicData.TeaItems.Rows.ElementAt(i).Value.IsOpened)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public Boolean IsAvaliable
        {
            // Example: with AvaliableOnLevel 7, this is false at level 6 and true from level 7 on.
            get { return AvaliableOnLevel <= Toolbox.Instance.PlayerObserverData.PlayerData.Level; }
        }

		public TeaType (TeaType_Proto teaType)
		{
            if(teaType == null)
            {
                // A null proto is replaced by a default one before its fields are copied.
                teaType = new TeaType_Proto();
            }
            Description = teaType.Description;
            Id = teaType.Id;
            Name = teaType.Name;
            PrefabForSceneName = teaType.PrefabForScene;
            PrefabForUIName = teaType.PrefabForUI;
            TeaSubtype = teaType.Subtype;
            TeaChipsId = new List<int>();
            // The chip ids are copied into a new list, so later changes to the proto list do not
            // affect this type.
            for(Int32 teaChips = 0; teaChips < teaType.Chips.Count; teaChips++)
            {
                TeaChipsId.Add(teaType.Chips[teaChips]);
            }
            AvaliableOnLevel = teaType.LevelForAvailable;
            ProducingTea = new ProducibleType(teaType.AvailableProducible);
        }


        public bool WillBeAvaliableAfterLevels(int deltaLevels)
        {
            // Checks exact equality, not at-or-before: at level 5, a delta of 2 matches only types
            // unlocked at level 7.
            return AvaliableOnLevel == Toolbox.Instance.PlayerObserverData.PlayerData.Level + deltaLevels;
        }


        private Requirement FindMainResource()
        {
            Requirement result = null;
            // Keeps the last matching resource rather than the first, and returns null when no
            // resource has the tea resource genesis type.
            foreach (var resource in ProducingTea.ProducingResources)
            {
                if (resource.ResourceType.GenesisType == ResourceSubtypes.TEA_TYPE_RESOURCE)
                {
                    result = resource;
                }
            }
            return result;
        }

    }
}
