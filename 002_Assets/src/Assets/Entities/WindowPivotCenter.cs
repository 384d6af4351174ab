using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Marks the point of an interface window that is placed on the pivot of the object it opens over.
    /// </summary>
    public class WindowPivotCenter : MonoBehaviour
    {
        public Transform PivotPoint;
    }
}
