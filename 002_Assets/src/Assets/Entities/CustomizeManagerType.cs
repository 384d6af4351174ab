/*
 * Builds the read-only customization catalog from a proto: styles keyed by style id, every set
 * keyed by set id, and every set element id mapped to the set that contains it. Element lookups
 * first find the owning set through that map, then scan the set's element list. Per-character
 * queries scan all styles. A null proto or null lists yield empty collections instead of failing.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

namespace Assets.Entities
{
    public class CustomizeManagerType : Assets.Arch.Mvc.Type
    {
        public CustomizeManagerType(CustomizeManagerType_Proto proto)
        {
            Styles = new Dictionary<int, CustomizeStyle>();
            _customizeSetsOfSetElements = new Dictionary<int, CustomizeSetType>();
            _customizeSets = new Dictionary<int, CustomizeSetType>();
            // Duplicate style, set or element ids anywhere in the proto make Dictionary.Add throw,
            // so every id must be unique across the whole catalog.
            if (proto != null && proto.AllStyles != null)
            {
                for (var i = 0; i < proto.AllStyles.Count; i++)
                {
                    var curCustomizeStyle = new CustomizeStyle(proto.AllStyles[i]);
                    Styles.Add(curCustomizeStyle.Id, curCustomizeStyle);

                    for (var j = 0; j < curCustomizeStyle.Sets.Count; j++)
                    {
                        _customizeSets.Add(curCustomizeStyle.Sets[j].Id, curCustomizeStyle.Sets[j]);

                        for (var k = 0; k < curCustomizeStyle.Sets[j].SetElements.Count; k++)
                        {
                            // Each element id points back to its owning set, which lets
                            // FindSetBySetElementId answer without a scan.
                            _customizeSetsOfSetElements.Add(curCustomizeStyle.Sets[j].SetElements[k].Id,
                                curCustomizeStyle.Sets[j]);
                        }
                    }
                }
            }

            // The uncustomizable ids are copied into a list owned by this object.
            UncustomizableCharacterTypeIds = new List<int>();
            if (proto != null && proto.UncustomizableCharacterTypeIds != null)
                UncustomizableCharacterTypeIds.AddRange(proto.UncustomizableCharacterTypeIds);
        }

        public List<int> UncustomizableCharacterTypeIds { get; private set; }
        public Dictionary<int, CustomizeSetType> CustomizeSetsOfSetElements
        {
            get { return _customizeSetsOfSetElements; }
        }

        public Dictionary<int, CustomizeSetType> CustomizeSets
        {
            get { return _customizeSets; }
        }

        public Dictionary<int, CustomizeStyle> Styles { get; private set; }

        /// <summary>
        /// Returns null when the id belongs to no set; otherwise returns the result of the set's
        /// linear search.
        /// </summary>
        public SetElementType FindSetElementById(int setElementId)
        {
            SetElementType setElement = null;
            var setType = FindSetBySetElementId(setElementId);
            if (setType != null)
            {
                setElement = setType.GetSetElement(setElementId);
            }
            return setElement;
        }

        /// <summary>
        /// Unknown ids are logged and skipped, so the result can be shorter than the input. Found
        /// elements keep the input order.
        /// </summary>
        public List<SetElementType> FindSetElementsByIds(List<int> setElementsIds)
        {
            var setElements = new List<SetElementType>();
            for (var i = 0; i < setElementsIds.Count; i++)
            {
                var setElement = FindSetElementById(setElementsIds[i]);

                if (setElement == null)
                    SystemInformationController.Debug("Cannot find SetElement with Id: " + setElementsIds[i]);
                else
                    setElements.Add(setElement);
            }
            return setElements;
        }

        /// <summary>
        /// TryGetValue leaves setTypeItem null on a miss, so unknown ids return null instead of
        /// throwing.
        /// </summary>
        public CustomizeSetType FindSetBySetElementId(int setElementId)
        {
            CustomizeSetType setTypeItem = null;
            if (_customizeSetsOfSetElements != null)
                _customizeSetsOfSetElements.TryGetValue(setElementId, out setTypeItem);
            return setTypeItem;
        }

        /// <summary>
        /// Scans every element of every set of every style and returns the sprites of the first set
        /// holding an element equal to the argument by SetElementType.Equals (same Id and
        /// ElementType). Returns null when nothing matches. SetElementType.SpritesData calls this
        /// when its own sprites are unset.
        /// </summary>
        public CustomizeSetSpritesHolder FindSpritesDataOfSetElement(SetElementType setElement)
        {
            var keys = Styles.Values.ToList();
            for (var i = 0; i < keys.Count; i++)
            {
                var sets = keys[i].Sets;
                for (var j = 0; j < sets.Count; j++)
                {
                    var setElements = sets[j].SetElements;
                    for (var k = 0; k < setElements.Count; k++)
                    {
                        if (setElements[k].Equals(setElement))
                        {
                            return sets[j].SpritesData;
                        }
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown set id, unlike FindSetBySetElementId.
        /// </summary>
        public CustomizeSetType GetCustomizeSetType(int customizeSetTypeId)
        {
            return _customizeSets[customizeSetTypeId];
        }

        /// <summary>
        /// Collects the sets whose CharacterTypeId matches, in the order of Styles.Values and then
        /// each style's set list.
        /// </summary>
        public List<CustomizeSetType> GetSetsForCharacter(int characterTypeId)
        {
            List<CustomizeStyle> styles = Styles.Values.ToList();
            List<CustomizeSetType> sets = new List<CustomizeSetType>();
            for (var i = 0; i < styles.Count; i++)
            {
                var curStyle = styles[i];
                for (var j = 0; j < curStyle.Sets.Count; j++)
                {
                    var curSet = curStyle.Sets[j];
                    if (curSet.CharacterTypeId == characterTypeId)
                    {
                        sets.Add(curSet);
                    }
                }
            }
            return sets;
        }

        public List<SetElementType> GetSetElementsForCharacter(int characterTypeId)
        {
            List<CustomizeSetType> sets = GetSetsForCharacter(characterTypeId);
            List<SetElementType> elements = new List<SetElementType>();
            for (var i = 0; i < sets.Count; i++)
            {
                elements.AddRange(sets[i].SetElements);
            }
            return elements;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown element id.
        /// </summary>
        public CustomizeStyle GetStyleBySetElementId(int setElementTypeId)
        {
            return _customizeSetsOfSetElements[setElementTypeId].CustomizeStyle;
        }

        private Dictionary<int, CustomizeSetType> _customizeSetsOfSetElements;
        private Dictionary<int, CustomizeSetType> _customizeSets;
    }
}
