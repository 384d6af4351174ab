/*
 * Holds the admin configuration of a wheel of fortune, built from its proto, and derives the
 * values WheelOfFortuneItem uses for timing, unlock level and jackpots. The owner character and
 * availability are looked up through Toolbox on every read, so they follow the current character
 * table and the player's current level.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class WheelOfFortuneType : Type
    {
        #region Fields & Properties
        public int Id
        {
            get;
            private set;
        }
        public string PrefabForSceneName
        {
            get;
            private set;
        }
        public List<Vector3> Shape
        {
            get;
            private set;
        }
        public Vector3 CharacterPosition
        {
            get;
            private set;
        }
        public Requirement IncreaseCostOfUse
        {
            get;
            private set;
        }
        /// <summary>
        /// Length of the whole cycle between free uses, in the units used by
        /// TimeUtils.CalculateTimeToFinish.
        /// </summary>
        public int TimeBetweenUse
        {
            get;
            private set;
        }
        /// <summary>
        /// Part of the cycle, counted from its start, during which the wheel stays available after
        /// use.
        /// </summary>
        public int TimeStayAfterUse
        {
            get;
            private set;
        }
        /// <summary>
        /// Multiplier used by WheelOfFortuneItem.GetCountOfMoneyForStar.
        /// </summary>
        public int BaseJackpotCoef
        {
            get;
            private set;
        }
        public int LevelAvailable
        {
            get;
            private set;
        }
        /// <summary>
        /// Key into the character table, resolved on each read of OwnerCharacter.
        /// </summary>
        private int _characterId;
        #endregion

        #region Additional properties
        public CharacterType OwnerCharacter
        {
            get
            {
                CharacterType ownerCharacter = null;
                // TryGetValue leaves null when the id is missing, so callers must handle a null
                // owner.
                Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(_characterId, out ownerCharacter);
                return ownerCharacter;
            }
        }

        public int TimeWhenWheelUnawaliable
        {
            get
            {
                // Remaining-time threshold: with TimeBetweenUse 3600 and TimeStayAfterUse 600 it
                // is 3000, so the wheel is available only while more than 3000 remain or the wait
                // is over.
                return TimeBetweenUse - TimeStayAfterUse;
            }
        }
        public bool IsAvailable
        {
            get
            {
                // Example: with LevelAvailable 5 this is false at level 4 and true at level 5.
                return LevelAvailable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
            }
        }
        #endregion Additional properties

        #region Constructor
        public WheelOfFortuneType(WheelOfFortuneType_Proto wheelOfFortuneType)
        {
            // A null proto leaves every property at its default: Shape is null and the numbers are
            // 0.
            if (wheelOfFortuneType != null)
            {
                Id = wheelOfFortuneType.Id;
                Name = wheelOfFortuneType.Name;
                PrefabForSceneName = wheelOfFortuneType.PrefabForScene;
                TimeBetweenUse = wheelOfFortuneType.TimeBetweenFreeUsage;
                TimeStayAfterUse = wheelOfFortuneType.TimeStayAfterUse;
                Shape = new List<Vector3>();
                for (int i = 0; i < wheelOfFortuneType.Shape.Count; i++)
                {
                    Shape.Add(new Vector3(wheelOfFortuneType.Shape[i]));
                }
                BaseJackpotCoef = wheelOfFortuneType.BaseJackpotCoef;
                LevelAvailable = wheelOfFortuneType.LevelAvailable;
                _characterId = wheelOfFortuneType.CharacterOwner;
            }
        }
        #endregion Constructor
    }
}
