/*
 * Renders a loader transition into a texture and drives it through two animator states. The
 * constructor builds a renderer object, centers the transition prefab under it and creates the
 * render texture. AnimateStart and AnimateFinish play the "in" and "out" states.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class BushesLoaderRenderToTexture : BaseRenderToTexture
    {
        private const string _in = "in";
        private const string _out = "out";

        private Animator _animator;

        public BushesLoaderRenderToTexture()
        {

            _rendererObject = Object.Instantiate(Resources.Load<GameObject>("_LoaderFullRendererObject"));
            _rendererView = _rendererObject.GetComponent<BaseRendererToTextureView>();
            _mainRenderingObject = Object.Instantiate(Resources.Load<GameObject>("LoaderTransition"), _rendererObject.transform);
            _animator = _mainRenderingObject.GetComponent<Animator>();

            ChangeSortingLayer();
            SetRendererObjectPosition();
            _mainRenderingObject.transform.localPosition = Vector3.zero;
            CreateRenderTexture();
        }

        public float AnimateStart()
        {
            _animator.Play(_in);
            // The returned length lets a caller wait until the state has played before it moves
            // on.
            float length = _animator.GetAnimationStateLength(_in);

            return length;
        }

        public float AnimateFinish()
        {
            _animator.Play(_out);
            float length = _animator.GetAnimationStateLength(_out);

            return length;
        }
    }
}
