/*
 * Converts a Drop_Proto into a drop with an overall chance, an influence type and a list of
 * elements, and finds the first element that matches an element id and requirement type.
 */
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class Drop
    {
        public Drop() { }

        public Drop(Drop_Proto drop)
        {
            // A null proto is replaced by a fresh default one, so the drop takes that proto's
            // default values.
            if (drop == null)
                drop = new Drop_Proto();

            Chance = drop.Chance;
            InfluenceType = (BuffInfluence)drop.InfluenceType;

            Elements = new List<DropElement>();

            for (var i = 0; i < drop.Elements.Count; i++)
                Elements.Add(new DropElement(drop.Elements[i]));
        }

        public double Chance { get; set; }

        public BuffInfluence InfluenceType { get; private set; }

        public List<DropElement> Elements { get; set; }

        public Requirement FindElementWithType(Requirement elementToSearch)
        {
            return FindElementWithType(elementToSearch.Element, elementToSearch.Type);
        }

        public Requirement FindElementWithType(int elementTypeId, RequirementType requirementType)
        {
            Requirement found = null;
            // Stops at the first match; returns null when no element matches.
            for (int i = 0; i < Elements.Count && found == null; i++)
            {
                DropElement element = Elements[i];
                if (element.Element.Element == elementTypeId && element.Element.Type == requirementType)
                    found = element.Element;
            }

            return found;
        }
    }
}
