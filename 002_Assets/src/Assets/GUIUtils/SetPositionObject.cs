using UnityEngine;

namespace Assets.GUIUtils
{
    /// <summary>
    /// go to position -> current object
    /// </summary>
    public class SetPositionObject : MonoBehaviour
    {
        public GameObject AnchorObject;

        // Use this for initialization
        void Start()
        {
            SetPosition();
        }

        [ContextMenu("Set Position")]
        public void SetPosition()
        {
            if (AnchorObject != null)
            {
                gameObject.transform.position = AnchorObject.transform.position;
            }
        }
    }
}
