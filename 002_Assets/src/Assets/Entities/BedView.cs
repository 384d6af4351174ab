/*
 * Unity component holding scene references for a bed prefab, plus a holder that copies the points
 * and offset of a PolygonCollider2D at the moment it is built.
 */
using UnityEngine;
using Assets.Common;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class BedView : MonoBehaviour
    {
        public GameObject AlwaysPlantedThing;
        public GameObject PlanterablePivot;
        
        /// <summary>
        /// Hidden from the Inspector, so it is not set in the editor.
        /// </summary>
        [HideInInspector]
        public ColliderHolder HolderForMainCollider;

        public class ColliderHolder
        {
            public Vector2[] Points {get; private set;}
            public Vector2 Offset { get; private set; }

            public ColliderHolder(PolygonCollider2D originalCollider)
            {
                Points = originalCollider.points;
                Offset = originalCollider.offset;
            }
        }
    }
}
