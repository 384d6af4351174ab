/*
 * Builds the render-to-texture rig for the loader's text cloud and starts its idle animation. The
 * constructor instantiates the renderer object, parents the cloud prefab to it at local zero and
 * creates the render texture that the loader view displays.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class TextCloudLoaderRenderToTexture : BaseRenderToTexture
    {
        private const string _idle = "idle";

        private Animator _animator;

        public TextCloudLoaderRenderToTexture()
        {

            _rendererObject = Object.Instantiate(Resources.Load<GameObject>("_LoaderTextCloudRendererObject"));
            _rendererView = _rendererObject.GetComponent<BaseRendererToTextureView>();
            _mainRenderingObject = Object.Instantiate(Resources.Load<GameObject>("cloud_for_text"), _rendererObject.transform);
            _animator = _mainRenderingObject.GetComponentInChildren<Animator>();
            _animator.Play(_idle);

            ChangeSortingLayer();
            SetRendererObjectPosition();
            _mainRenderingObject.transform.localPosition = Vector3.zero;
            CreateRenderTexture();
        }
    }
}
