/*
 * Base for item kinds that carry a name, a UI prefab name and level unlock rules from
 * AvaliableOnLevels. The rule keys are compared with the player's level, read through the Toolbox.
 * Reflection helpers read properties such as Shape, Id and LevelForAvailable. CompareTo sorts
 * kinds by unlock level, then by Name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Assets.Arch.Common;
using Assets.Entities;
using UnityEngine;

namespace Assets.Arch.Mvc
{
    public abstract class Type : IComparable<Type>
    {
        public static string HiddenPrefabName = "LocationAdditionalItemHidden";

        protected Type()
        {
        }

        public string Name { get; set; }

        public string PrefabForUIName { get; set;}

        /// <summary>
        /// True when any rule's level is at or below the player's level; with no rules the result
        /// is false.
        /// </summary>
        public virtual bool IsOpened()
        {
            bool result = false;

            for (int i = 0; i < AvaliableOnLevels().Count && !result; i++)
            {
                result |= AvaliableOnLevels().ElementAt(i).Key <= MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level;
            }

            return result;
        }

        public virtual bool IsCurrentLevelOpened()
        {
            return BecomesAvaliableOnPlayerLevelWithOffset(0);
        }

        /// <summary>
        /// Needs an exact key match. Example: rules {3:1, 5:2} at player level 4 give true for
        /// offset 1 (level 5) and false for offset 0.
        /// </summary>
        public virtual bool BecomesAvaliableOnPlayerLevelWithOffset(int levelOffset)
        {
            bool result = false;

            Dictionary<int, int> avaliableOnLevels = this.AvaliableOnLevels();
            for (int i = 0; i < avaliableOnLevels.Count && !result; i++)
            {
                result |= avaliableOnLevels.ElementAt(i).Key == MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level + levelOffset;
            }

            return result;
        }

        /// <summary>
        /// Keys are player levels and values are the amounts granted there. This base returns a new
        /// empty map, so a type without an override is never opened.
        /// </summary>
        public virtual Dictionary<int, int> AvaliableOnLevels()
        {
            return new Dictionary<int, int>();
        }

        /// <summary>
        /// Sums the amounts of all rules at or below the player's level. Example: {1:2, 3:1, 6:4}
        /// at level 4 gives 2 + 1 = 3.
        /// </summary>
        public int AmountOfAwaliableOnThisLevel
        {
            get
            {
                int amount = 0;

                Dictionary<int, int> avaliableOnLevels = this.AvaliableOnLevels();
                for (int i = 0; i < avaliableOnLevels.Count; i++)
                {
                    KeyValuePair<int, int> currentRule = avaliableOnLevels.ElementAt(i);
                    if (currentRule.Key <= MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level)
                    {
                        amount += currentRule.Value;
                    }
                }

                return amount;
            }
        }

        /// <summary>
        /// Picks the smallest positive level with a non-zero amount, or 1 if there is none.
        /// Example: {0:5, 4:0, 7:2, 3:1} gives 3, and {0:5} gives 1.
        /// </summary>
        public int AvailableOnLevel()
        {
            int levelToAvaliable = int.MaxValue;

            Dictionary<int, int> avaliableOnLevels = this.AvaliableOnLevels();
            for (int i = 0; i < avaliableOnLevels.Count; i++)
            {
                KeyValuePair<int, int> currentRule = avaliableOnLevels.ElementAt(i);
                if (currentRule.Key <= levelToAvaliable && currentRule.Key > 0 &&  currentRule.Value != 0)
                {
                    levelToAvaliable = currentRule.Key;
                }
            }

            return (levelToAvaliable != int.MaxValue ? levelToAvaliable : 1);
        }

        public Item Create()
        {
            return null;
        }

        /// <summary>
        /// A missing shape and an empty one both come back as null.
        /// </summary>
        public virtual List<Assets.Common.Vector3> TryGetShape()
        {
            List<Assets.Common.Vector3> shape = this.GetProperty<List<Assets.Common.Vector3>>("Shape");
            {
                if (shape != null && shape.Count > 0)
                {
                    return shape;
                }
                return null;
            }
        }

        /// <summary>
        /// A missing Id yields 0, because this class's GetProperty logs instead of throwing.
        /// </summary>
        public virtual int TryGetIntId()
        {
            var intId = this.GetProperty<int>("Id");
            {
                return intId;
            }
        }

        public virtual int TryGetLevelForAvailable()
        {
            var levelForAvaliable = this.GetProperty<int>("LevelForAvailable");
            {
                return levelForAvaliable;
            }
        }

        /// <summary>
        /// Unlike Item.GetProperty, there is no strict mode: a miss is reported through
        /// SystemInformationController.Debug and default(T) is returned. A match that holds null is
        /// logged and skipped. As in Item, only short type names are compared.
        /// </summary>
        public T GetProperty<T>(string partOfNameOfProperty)
        {
            PropertyInfo[] itemClassProperties = this.GetType().GetProperties();
            for (int i = 0; i < itemClassProperties.Length; i++)
            {
                PropertyInfo currentPropertyInfJust = itemClassProperties[i];
                if (currentPropertyInfJust.Name.Contains(partOfNameOfProperty) &&
                    currentPropertyInfJust.PropertyType.Name == typeof(T).Name)
                {
                    var objectProperty = currentPropertyInfJust.GetValue(this, null);
                    if (objectProperty != null)
                    {
                        return (T)objectProperty;
                    }
                    else
                    {
                        SystemInformationController.Debug("Conversion to type failed!");
                    }
                }
            }
            SystemInformationController.Debug("Property " + partOfNameOfProperty + " with this type not found!");
            return default(T);
        }

        /// <summary>
        /// Does not stop at the first match: every property whose name contains the fragment and
        /// whose short type name equals T's is assigned.
        /// </summary>
        public void SetProperty<T>(string partOfNameOfProperty, T value)
        {
            PropertyInfo[] itemClassProperties = this.GetType().GetProperties();

            for (int i = 0; i < itemClassProperties.Length; i++)
            {
                PropertyInfo currentPropertyInfJust = itemClassProperties[i];
                if (currentPropertyInfJust.Name.Contains(partOfNameOfProperty) &&
                    currentPropertyInfJust.PropertyType.Name == typeof(T).Name)
                {
                    T objectProperty = (T)currentPropertyInfJust.GetValue(this, null);

                    currentPropertyInfJust.SetValue(this, value, null);
                }
            }
            SystemInformationController.Debug("Property " + partOfNameOfProperty + " with this type not found!");
        }

        /// <summary>
        /// Sorts by AvailableOnLevel in ascending order, with the difference reduced to -1 or 1,
        /// then by Name; null comes first. Example: levels 2 and 5 give -3, returned as -1. Name
        /// must not be null when the levels tie.
        /// </summary>
        public virtual int CompareTo(Type other)
        {
            if (other == null)
            {
                return 1;
            }
            int subtract = this.AvailableOnLevel() - other.AvailableOnLevel();
            if (subtract != 0)
            {
                return subtract / Mathf.Abs(subtract);
            }
            return this.Name.CompareTo(other.Name);
        }
    }
}
