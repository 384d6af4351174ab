/*
 * Models a buff as a numeric Value plus a BuffInfluence kind, which decides how that Value changes
 * another number. One constructor reads a Buff_Proto and falls back to a new default proto when
 * given null. The other clones a buff by reflection. Equality and the hash code look only at
 * Influence, so two buffs of the same kind with different values count as equal.
 */
using UnityEngine;
using System;
using System.Reflection;

namespace Assets.Entities
{
    using Assets.Arch.Mvc;
    using System;

    public class BuffType : Assets.Arch.Mvc.Type
    {
        public BuffType(Buff_Proto buffType)
        {
            if (buffType == null)
                buffType = new Buff_Proto();

            Value = buffType.Value;
            Influence = buffType.Influence;
        }

        public BuffType(BuffType objectToClone)
        {

            // Walks the public properties of the source's runtime type and assigns only those that
            // can be written.
            PropertyInfo[] properties = objectToClone.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo propertyInfo = properties[i];
                object value = propertyInfo.GetValue(objectToClone, null);
                if (propertyInfo.CanWrite)
                {    
                    properties[i].SetValue(this, value, null);   
                }
            }
        }

        public double Value { get; set; }
        public BuffInfluence Influence { get; set; }
        /// <summary>
        /// Adds this Value onto the other buff in place and returns that same object.
        /// </summary>
        public BuffType AffectOn(BuffType buffToImpactOn)
        {
            buffToImpactOn.Value += Value;
            return buffToImpactOn;
        }

        /// <summary>
        /// TIME scales by (1 + Value): 10 with Value -0.2 becomes 8. DROP_CHANCE adds Value and
        /// clamps the result to 0..1: 0.9 + 0.3 gives 1. Any other influence returns the input
        /// unchanged.
        /// </summary>
        public double AffectOn(double valueToImpact)
        {
            double newValue = valueToImpact;
            if (Influence == (BuffInfluence.TIME))
            {
                newValue *= (1.0 + Value);
            }
            else if (Influence == BuffInfluence.DROP_CHANCE)
            {
                newValue += Value;
                newValue = newValue < 0 ? 0 : newValue;
                newValue = newValue > 1 ? 1 : newValue;
            }
            return newValue;
        }
        public override bool Equals (object obj)
        {
            if (obj == null) return false;
            if (GetType() != obj.GetType()) return false;

            return Influence == (obj as BuffType).Influence;
        }
        /// <summary>
        /// Matches Equals, which compares Influence alone.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Influence;
        }
    }
}
