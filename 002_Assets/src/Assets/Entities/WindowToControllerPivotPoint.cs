using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Marks the points of a scene object where its interfaces attach: PivotPoint for the toolbars and
    /// tooltips that open over it, NVTPivot for its not-vanishing toolbar.
    /// </summary>
    public class WindowToControllerPivotPoint : MonoBehaviour
    {
        public Transform PivotPoint;
        public Transform NVTPivot;
    }
}
