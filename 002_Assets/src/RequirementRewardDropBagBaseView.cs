/*
 * Base view for a reward drop bag. Subclasses override the three animation methods, which do
 * nothing here, and use the shared DOTween sequences, collider and animation flag.
 */
using System;

using UnityEngine;

using DG.Tweening;

public class RequirementRewardDropBagBaseView : MonoBehaviour
{
    protected Sequence _animationSequence;
    protected Sequence _openEffectSequence;
    protected Sequence _flashEffectSequence;

    public UIButton Button;
    protected Collider2D _collider;

    protected Color _transparentColor = default(Color).FromHex("ffffff00");

    protected bool _isAnimatingNow;

    public virtual void PlayShakeAnimation(Action callback = null) { }

    public virtual void PlayCompleteOpeningAnimation(Action callback = null) { }

    public virtual void PlayStartOpeningAnimation() { }

    #region Helpers
    public void EnableCollider(bool willBeEnabled)
    {
        if (_collider != null)
        {
            _collider.enabled = willBeEnabled;
        }

        // Unlike the optional collider, Button must be assigned or this line throws.
        Button.enabled = willBeEnabled;
    }
    #endregion

    public void StopAnimation()
    {
        _isAnimatingNow = false;

        // Complete jumps the sequence to its end state rather than freezing it midway.
        if (_animationSequence != null)
            _animationSequence.Complete();

        if (_openEffectSequence != null)
            _openEffectSequence.Complete();
    }
}
