/*
 * Stele type copied from its proto: id, scene and UI prefab names, the coming-soon localization
 * key, and the footprint shape converted point by point into Vector3 offsets.
 */
using System.Collections.Generic;

using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class SteleType : Type
    {
        public int Id { get; set; }
        public List<Vector3> Shape { get; set; }
        public string PrefabForScene { get; set; }
        public string PrefabForUIName { get; set; }
        public int LevelForAvaliable { get; set; }
        public List<Requirement> TollForRestore { get; set; }
        public string ComingSoonLocalization { get; set; }

        public SteleType(SteleType_Proto type)
        {
            Id = type.Id;
            PrefabForScene = type.PrefabForScene;
            PrefabForUIName = type.PrefabForUI;
            Shape = new List<Vector3>();
			// Builds a new list, so later edits to Shape don't affect the proto. The proto shape
			// must be non-null.
			for(int i =0; i<type.Shape.Count;i++){
				Shape.Add(new Vector3(type.Shape[i]));
			}
            ComingSoonLocalization = type.ComingSoonLocalization;
        }
    }
}
