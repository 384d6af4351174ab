/*
 * Defines the player-side reward flag for one set and the catalog description of a set. A
 * CustomizeSetItem points at its CustomizeSetType and records whether the full-set reward was
 * taken. Its proto constructor resolves the type from the Toolbox admin catalog, so that catalog
 * must exist first. CustomizeSetType builds its elements from the proto, loads its sprite holder
 * from Resources by name and passes it to each element. It answers IsFullyAssembled by asking the
 * player's CustomizeManagerItem about each element.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class CustomizeSetItem
{
    public CustomizeSetItem(Assets.Entities.CustomizeSetItem_Proto setItemProto)
    {
        RewardForSetReceived = setItemProto.RewardForSetReceived;
        // GetCustomizeSetType throws when the set id is not in the catalog.
        CustomizeSetType = Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.AdminData.CustomizeManagerType.GetCustomizeSetType(setItemProto.SetTypeId);
    }

    /// <summary>
    /// Default for sets the server has not reported, with the reward not yet received.
    /// </summary>
    public CustomizeSetItem(Assets.Entities.CustomizeSetType setType)
    {
        RewardForSetReceived = false;
        CustomizeSetType = setType;
    }

    public Assets.Entities.CustomizeSetType CustomizeSetType { get; private set; }
    public bool RewardForSetReceived { get; private set; }
    /// <summary>
    /// The flag can only be set to true; nothing here clears it.
    /// </summary>
    public void MarkReceiveReward()
    {
        RewardForSetReceived = true;
    }
}
namespace Assets.Entities
{
    public class CustomizeSetType : Assets.Arch.Mvc.Type
    {
        /// <summary>
        /// Outfit slots, numbered 0 to 21 without gaps.
        /// </summary>
        public enum OutfitPart
        {
            HAT_1 = 0,
            HAT_2 = 1,
            FACE_ADD_1 = 2,
            FACE_ADD_2 = 3,
            CORPUS_DECOR = 4,
            CORPUS_TOP = 5,
            CORPUS_BOTTOM = 6,
            SHORTS = 7,
            SHOULDER_R_1 = 8,
            SHOULDER_R_2 = 9,
            ARM_R_1 = 10,
            ARM_R_2 = 11,
            SHOULDER_L_1 = 12,
            SHOULDER_L_2 = 13,
            ARM_L_1 = 14,
            ARM_L_2 = 15,
            HIP_R = 16,
            HIP_L = 17,
            LEG_R = 18,
            LEG_L = 19,
            LEGS_MIDDLE = 20,
            LEGS_ADD = 21
        }

        public CustomizeSetType(CustomizeSetType_Proto customizeSet, CustomizeStyle style)
        {
            Id = customizeSet.Id;
            CharacterTypeId = customizeSet.CharacterTypeId;
            ScriptableObjectName = customizeSet.SriptableObjectName;
            CustomizeStyle = style;
            RewardForCompleteSet = new List<Requirement>();
            for (var i = 0; i < customizeSet.RewardForCompleteSet.Count; i++)
                RewardForCompleteSet.Add(new Requirement(customizeSet.RewardForCompleteSet[i]));

            // Resources.Load returns null when no asset has that name. The elements then get null
            // sprites and fall back to the catalog search in SetElementType.SpritesData.
            SpritesData = Resources.Load<CustomizeSetSpritesHolder>(ScriptableObjectName);
            SetElements = new List<SetElementType>();
            if (customizeSet.SetElements != null)
            {
                for (var i = 0; i < customizeSet.SetElements.Count; i++)
                {
                    SetElementType_Proto setElement = customizeSet.SetElements[i];
                    SetElements.Add(new SetElementType(setElement, SpritesData));
                }
            }
        }

        public int Id { get; private set; }
        public int CharacterTypeId { get; private set; }
        public string ScriptableObjectName { get; set; }
        public List<SetElementType> SetElements { get; private set; }
        public CustomizeSetSpritesHolder SpritesData { get; private set; }
        public CustomizeStyle CustomizeStyle { get; private set; }
        public List<Requirement> RewardForCompleteSet { get; private set; }

        /// <summary>
        /// True only when the stored item of every element is Received; an empty set counts as
        /// assembled. The lookup uses the PlayerObserverData customization item, so that item must
        /// exist when this is read.
        /// </summary>
        public bool IsFullyAssembled
        {
            get
            {
                var result = true;

                var customizeManagerItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.CustomizeManagerItem;

                for (var i = 0; i < SetElements.Count; i++)
                {
                    if (!customizeManagerItem.GetSetElementItem(SetElements[i]).Received)
                    {
                        result = false;
                        return result;
                    }

                }
                return result;
            }
        }

        /// <summary>
        /// Linear search by element id; returns null when the id is absent.
        /// </summary>
        public SetElementType GetSetElement(int id)
        {
            if (SetElements != null)
            {
                for (var i = 0; i < SetElements.Count; i++)
                {
                    if (SetElements[i].Id == id)
                    {
                        return SetElements[i];
                    }

                }
            }
            return null;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var characterOutfit = obj as CustomizeSetType;
            if (characterOutfit == null)
            {
                return false;
            }

            // Two sets are equal when both Id and CharacterTypeId match.
            return Id == characterOutfit.Id && CharacterTypeId == characterOutfit.CharacterTypeId;
        }

        public override int GetHashCode()
        {
            // XOR of the two ids, consistent with Equals. Example: Id 3 and CharacterTypeId 5 give
            // 6.
            return Id ^ CharacterTypeId;
        }
    }
}
