/*
 * Builds a runtime chest type from its proto: a null proto is replaced by a default one, each
 * proto shape point is rebuilt as a Vector3, and the id, scene prefab name and subtype are copied
 * across.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class ChestType : Type
    {
        public ChestType(ChestType_Proto chestType)
        {
            if (chestType == null)
            {
                chestType = new ChestType_Proto();
            }

            Shape = new List<Vector3>();

            for (int i = 0; i < chestType.Shape.Count; i++)
            {
                Shape.Add(new Vector3(chestType.Shape[i]));
            }

            Id = chestType.Id;

            PrefabForFieldName = chestType.PrefabForScene;
            Subtype = chestType.Subtype;
        }

        public int Id { get; set; }

        public List<Vector3> Shape { get; set; }

        public string PrefabForFieldName { get; set; }

        public ChestSubtype Subtype { get; set; }
    }
}
