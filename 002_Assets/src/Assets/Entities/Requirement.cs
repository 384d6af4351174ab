/*
 * Describes one requirement or reward as a category (Type), an Element key and a Count. The
 * Element is a row key into the admin data table that matches the Type. Each typed property
 * resolves that key only when Type matches and returns null otherwise. The UI helpers use those
 * properties to choose a prefab name or a display name, and ToProto and Clone convert back or
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Common;

namespace Assets.Entities
{

    public class Requirement
    {
        public int Count;
        public int Element;
        public List<RangeAtLevel_Proto> RangeAtLevels;
        public RequirementType Type;

        /// <summary>
        /// A null proto leaves every field at its default, so RangeAtLevels stays null.
        /// </summary>
        public Requirement(Requirement_Proto requirement)
        {
            if (requirement != null)
            {
                Count = requirement.Count;
                Element = requirement.Element;
                Type = requirement.Type;
                // The list is shared with the proto, not copied.
                RangeAtLevels = requirement.RangeAtLevels;
            }
        }

        public Requirement(RequirementType type, int element, int count)
        {
            Count = count;
            Element = element;
            Type = type;
            RangeAtLevels = new List<RangeAtLevel_Proto>();
        }

        public Requirement(ResourceType type, int count)
        {
            Type = RequirementType.RESOURCE;
            Count = count;
            // Element becomes the key of the row whose resource has the same Id as type; First
            // throws InvalidOperationException when no row matches.
            Element = Toolbox.Instance.AdminData.ResourceTypes.Rows.First(elem => elem.Value.Id == type.Id).Key;
            RangeAtLevels = new List<RangeAtLevel_Proto>();
        }

        /// <summary>
        /// Null unless Type is RESOURCE, and also null when the table has no row for Element; the
        /// sibling properties below follow the same pattern with their own tables.
        /// </summary>
        public ResourceType ResourceType
        {
            get
            {
                ResourceType result = null;
                if (Type == RequirementType.RESOURCE)
                    Toolbox.Instance.AdminData.ResourceTypes.Rows.TryGetValue(Element, out result);

                return result;
            }
        }

        public CraftType CraftType
        {
            get
            {
                CraftType result = null;
                if (Type == RequirementType.CRAFT)
                    Toolbox.Instance.AdminData.CraftTypes.Rows.TryGetValue(Element, out result);

                return result;
            }
        }

        public TeaChipType TeaChipType
        {
            get
            {
                TeaChipType result = null;
                if (Type == RequirementType.TEA_CHIP)
                    Toolbox.Instance.AdminData.TeaChipTypes.Rows.TryGetValue(Element, out result);

                return result;
            }
        }

        public DecorationType DecorationType
        {
            get
            {
                DecorationType result = null;
                if (Type == RequirementType.DECORATION)
                    Toolbox.Instance.AdminData.DecorationTypes.Rows.TryGetValue(Element, out result);

                return result;
            }
        }

        public LightTemplePuzzlePieceType PuzzlePieceType
        {
            get
            {
                LightTemplePuzzlePieceType result = null;
                if (Type == RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE)
                    Toolbox.Instance.AdminData.LightTemplePuzzlePieceTypes.Rows.TryGetValue(Element, out result);

                return result;
            }
        }

        public TarsiChestType TarsiChestType
        {
            get
            {
                TarsiChestType result = null;
                if (Type == RequirementType.TARSI_CHEST)
                    Toolbox.Instance.AdminData.TarsiChestTypes.Rows.TryGetValue(Element, out result);

                return result;
            }
        }

        public SetElementType CustomizeSetElementType
        {
            get
            {
                SetElementType result = null;
                // Found by a lookup on the customize manager instead of a table row read.
                if (Type == RequirementType.CUSTOMIZE_SET_ELEMENT)
                    result = Toolbox.Instance.AdminData.CustomizeManagerType.FindSetElementById(Element);

                return result;
            }
        }

        /// <summary>
        /// The clone gets a new list holding the same RangeAtLevel_Proto entries. Adding or
        /// removing ranges on one list does not affect the other, but the entries themselves are
        /// shared.
        /// </summary>
        public Requirement Clone()
        {
            var clone = new Requirement(Type, Element, Count);
            if (RangeAtLevels != null)
                clone.RangeAtLevels = new List<RangeAtLevel_Proto>(RangeAtLevels);
            return clone;
        }

        /// <summary>
        /// Unlike Clone, this passes the same RangeAtLevels list instance to the proto.
        /// </summary>
        public Requirement_Proto ToProto()
        {
            return new Requirement_Proto
            {
                Type = Type,
                Element = Element,
                Count = Count,
                RangeAtLevels = RangeAtLevels
            };
        }

        /// <summary>
        /// Takes the UI prefab name from the typed property that matches Type; tea chips use their
        /// general chip view instead.
        /// </summary>
        public virtual String GetPrefabForUIName()
        {
            string result = string.Empty;
            if (Type == RequirementType.CRAFT)
                result = CraftType.PrefabForUIName;
            else if (Type == RequirementType.DECORATION)
                result = DecorationType.PrefabForUIName;
            else if (Type == RequirementType.RESOURCE)
                result = ResourceType.PrefabForUIName;
            else if (Type == RequirementType.TEA_CHIP)
                result = TeaChipType.GeneralChipView;
            else if (Type == RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE)
                result = PuzzlePieceType.PrefabForUIName;
            else if (Type == RequirementType.TARSI_CHEST)
                result = TarsiChestType.PrefabForUIName;
            else if (Type == RequirementType.CUSTOMIZE_SET_ELEMENT)
                result = CustomizeSetElementType.PrefabForUIName;

            // A type with no branch, or a row with no prefab name, leaves the result empty; the
            // empty result is logged and still returned.
            if (string.IsNullOrEmpty(result))
                SystemInformationController.Debug("Requirement (Element: " + Element + ", Type: " + Type + ") has no UI sprite");

            return result;
        }

        /// <summary>
        /// Tea chips return the fixed key "Tea_Chip_Type_Name", and types with no branch return the
        /// empty string.
        /// </summary>
        public virtual String GetName()
        {
            string result = string.Empty;
            if (Type == RequirementType.CRAFT)
                result = CraftType.Name;
            else if (Type == RequirementType.DECORATION)
                result = DecorationType.Name;
            else if (Type == RequirementType.RESOURCE)
                result = ResourceType.Name;
            else if (Type == RequirementType.TEA_CHIP)
                result = "Tea_Chip_Type_Name";
            else if (Type == RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE)
                result = PuzzlePieceType.Title;
            else if (Type == RequirementType.CUSTOMIZE_SET_ELEMENT)
                result = CustomizeSetElementType.Name;

            return result;
        }

        /// <summary>
        /// Compares only the category and the row key, ignoring Count and RangeAtLevels; a null
        /// other gives false.
        /// </summary>
        public bool IsTypeAndElementEqual(Requirement other)
        {
            return other != null && other.Type == Type && other.Element == Element;
        }

    }

}
