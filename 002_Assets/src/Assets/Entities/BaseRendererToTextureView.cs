/*
 * Unity component that holds a render camera and, in Awake, sets the camera's aspect to the
 * serialized width-to-height ratio, which is 4 / 3 by default.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class BaseRendererToTextureView : MonoBehaviour
    {
        public Camera Camera;
        
        [SerializeField] protected float _cameraWidth = 4f;
        [SerializeField] protected float _cameraHeight = 3f;

        public float CameraAspectRatio
        {
            get
            {
                return _cameraWidth / _cameraHeight;
            }
        }

        void Awake()
        {
            Camera.aspect = CameraAspectRatio;
        }
    }
}
