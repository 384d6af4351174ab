/*
 * Renders a clickable cloud/teapot character into a texture and toggles it between two animated
 * forms. The constructor builds the renderer rig, centers the character and starts in cloud form.
 * Each ChangeForm call plays the clip that leaves the current form and then flips the flag, so
 * successive clicks alternate.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class InteractiveCloudLoaderRenderToTexture : BaseRenderToTexture
    {
        private const string _toCloud = "tea_to_cloud";
        private const string _toTeapot = "cloud_to_tea";

        private Animator _animator;

        /// <summary>
        /// False means cloud form. The flag picks which of the two clips ChangeForm plays next.
        /// </summary>
        private bool _isTeaForm;

        public InteractiveCloudLoaderRenderToTexture()
        {
            _rendererObject = Object.Instantiate(Resources.Load<GameObject>("_LoaderInteractiveCloudRendererObject"));
            _rendererView = _rendererObject.GetComponent<BaseRendererToTextureView>();
            _mainRenderingObject = Object.Instantiate(Resources.Load<GameObject>("cloud_teapot"), _rendererObject.transform);
            _animator = _mainRenderingObject.GetComponentInChildren<Animator>();

            ChangeSortingLayer();
            SetRendererObjectPosition();
            _mainRenderingObject.transform.localPosition = Vector3.zero;
            _isTeaForm = false;
            CreateRenderTexture();
        }

        public void ChangeForm()
        {
            _animator.Play(_isTeaForm ? _toCloud : _toTeapot);
            _isTeaForm = !_isTeaForm;
        }
    }
}
