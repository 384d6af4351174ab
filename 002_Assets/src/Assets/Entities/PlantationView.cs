using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Вид плантации на сцене: группы кустов (урожай собирается с каждой группы) и точки для эффектов и NVT
    /// </summary>
    public class PlantationView : MonoBehaviour
    {
        [System.Serializable]
        public class CronesGroup
        {
            public List<PlantationTreeParts> Group;
        }

        public List<CronesGroup> CronesGroups;

        public GameObject NVTPivot;
        public GameObject GradeEffectPivot;
        public GameObject ReadyEffectPivot;
    }
}
