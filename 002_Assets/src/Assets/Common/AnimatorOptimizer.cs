/*
 * Turns the first child Animator off while the first child Renderer is off screen and back on when
 * it is visible; both are cached once in Awake, including inactive children.
 */
using UnityEngine;

namespace Assets.Common
{
    public class AnimatorOptimizer : MonoBehaviour
    {
        private Renderer _renderer;
        private Animator _animator;
        private void Awake()
        {
            _renderer = GetComponentInChildren<Renderer>(true);
            _animator = GetComponentInChildren<Animator>(true);
        }

        private void Update()
        {
            if (_animator != null && _renderer != null)
            {
                // While the renderer's object is inactive, the animator keeps its last enabled
                // state.
                if (_renderer.gameObject.activeInHierarchy)
                    _animator.enabled = _renderer.isVisible;
            }
        }
    }
}
