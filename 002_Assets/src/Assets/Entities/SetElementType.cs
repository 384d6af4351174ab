/*
 * Describes one catalog set element, copying its id, slot kind, purchase and unlock prices, level
 * requirement and name from a proto. Sprite data comes from the owning set when given; otherwise
 * it is searched lazily in the Toolbox admin catalog. Equality uses Id and ElementType, which is
 * what lets that search match elements.
 */
#region

using System;
using UnityEngine;

#endregion

namespace Assets.Entities
{
    public class SetElementType : Assets.Arch.Mvc.Type
    {

        private CustomizeSetSpritesHolder _spritesData;

        public SetElementType(SetElementType_Proto elementProto, CustomizeSetSpritesHolder spritesData = null)
        {
            Id = elementProto.Id;
            ElementType = elementProto.ElementType;
            SpritesData = spritesData;
            PrefabForUIName = elementProto.ElementCommonSprite;
            PurchasePrice = new Requirement(elementProto.PurchasePrice);
            UnlockPrice = new Requirement(elementProto.UnlockPrice);
            LevelForAvailable = elementProto.LevelForAvailable;
            Name = elementProto.ElementName;
        }

        public int Id { get; private set; }
        public ElementType ElementType { get; private set; }
        public Requirement PurchasePrice { get; private set; }
        public Requirement UnlockPrice { get; private set; }
        public int LevelForAvailable { get; private set; }
        /// <summary>
        /// False when PlayerObserverData is missing; otherwise locked while the player's level is
        /// below LevelForAvailable. Example: level 4 with LevelForAvailable 5 is locked, and level
        /// 5 is not.
        /// </summary>
        public bool IsLockedByLevel
        {
            get
            {
                PlayerObserverData playerObserverData = MonoSingleton<Toolbox>.Instance.PlayerObserverData;
                if (playerObserverData == null)
                {
                    SystemInformationController.Debug("SetElement.IsLocked: PlayerObserverData is null");
                    return false;
                }
                return playerObserverData.PlayerData.Level < LevelForAvailable;

            }
        }

        public CustomizeSetSpritesHolder SpritesData
        {
            get
            {

                // A failed search leaves the field null, so the scan and the log message repeat on
                // every read.
                if (_spritesData == null)
                {
                    _spritesData = MonoSingleton<Toolbox>.Instance.AdminData.CustomizeManagerType.FindSpritesDataOfSetElement(this);
                    if (_spritesData == null)
                    {
                        SystemInformationController.Debug("Couldn't find Sprites Data for SetElement: Id = " + Id +
                                                          ", ElementType = " + ElementType);
                    }
                }
                return _spritesData;
            }
            set { this._spritesData = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var elementType = obj as SetElementType;
            if (elementType == null)
            {
                return false;
            }

            return Id == elementType.Id && ElementType.Equals(elementType.ElementType);
        }

        public override int GetHashCode()
        {
            // XOR of Id and the enum's integer value, matching Equals. Example: Id 6 and an
            // ElementType value of 2 give 4.
            return Id ^ (int)ElementType;
        }
    }
}
