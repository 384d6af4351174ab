/*
 * Admin type of a totem built from its proto: producing period, produced element and scene prefab
 * name. The base Type sees its shape as one cell and its id as the integer id.
 */
using System.Collections.Generic;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Тип тотема: раз в ProducingTime производит ElementToProduce
    /// </summary>
    public class TotemType : Arch.Mvc.Type
    {
        public int Id { get; set; }

        public string PrefabForSceneName { get; set; }

        public int ProducingTime { get; set; }

        public Requirement ElementToProduce { get; set; }

        public TotemType(TotemType_Proto totemType)
        {
            Id = totemType.Id;
            Name = totemType.Name;
            PrefabForSceneName = totemType.PrefabForScene;
            ProducingTime = totemType.ProducingTime;
            ElementToProduce = new Requirement(totemType.ElementToProduce);
        }

        // тотем занимает одну клетку
        public override List<Vector3> TryGetShape()
        {
            // A single cell at offset zero from the totem's position.
            return new List<Vector3> { new Vector3(0, 0, 0) };
        }

        public override int TryGetIntId()
        {
            return Id;
        }
    }
}
