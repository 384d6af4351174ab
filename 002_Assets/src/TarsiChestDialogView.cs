/*
 * A chest view with four looks, open or closed and hot or cooled. SetState stores the state and
 * switches the lid sprites, the hot effect and the collider to match. Fill sets the sprites, hides
 * the open circle, takes the collider from Button and clears the animation flag.
 * ShowOpenEffectAnimation pops a circle in and fades it out. PlayShakeAnimation rattles a closed
 * lid twice, or for an open chest just waits for the same time.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class TarsiChestDialogView : RequirementRewardDropBagBaseView
{
    public enum State
    {
        ClosedHot,
        OpenedHot,
        ClosedColledDown,
        Opened
    }

    [SerializeField]
    private UISprite _base;

    [SerializeField]
    private UISprite _topOpened;

    [SerializeField]
    private UISprite _topClosed;

    [SerializeField]
    private GameObject _hotEffect;

    [SerializeField]
    private UISprite _openCircle;

    private const float _topOneAnimationTime = 0.15f;

    private const float _topDeltaAngle = 7f;

    private const float _topDeltaY = 15f;

    public State CurrentState { get; private set; }

    public void Fill(string spriteBase, string spriteOpened, string spriteClosed)
    {
        _base.spriteName = spriteBase;
        _topOpened.spriteName = spriteOpened;
        _topClosed.spriteName = spriteClosed;

        if (_openCircle != null)
        {
            _openCircle.gameObject.SetActive(false);
        }
        // The collider is looked up only when the base class's Button is set.
        if (Button != null)
        {
            _collider = Button.GetComponent<Collider2D>();
        }
        _isAnimatingNow = false;
    }

    public void SetState(State state, bool isColliderEnabled)
    {
        CurrentState = state;
        // Opened and OpenedHot share the open lid, and ClosedHot and OpenedHot share the hot
        // effect, so the four states map onto two separate flags.
        bool isOpened = state == State.Opened || state == State.OpenedHot;
        bool isHot = state == State.ClosedHot || state == State.OpenedHot;

        _topOpened.gameObject.SetActive(isOpened);
        _topClosed.gameObject.SetActive(!isOpened);
        _hotEffect.SetActive(isHot);
        EnableCollider(isColliderEnabled);
    }

    public void ShowOpenEffectAnimation()
    {
        _openCircle.color = Color.white;
        _openCircle.gameObject.SetActive(true);
        // Resetting to white and zero scale each time lets the effect replay from the start.
        _openCircle.transform.localScale = Vector3.zero;
        _openEffectSequence = DOTween.Sequence();
        _openEffectSequence.Append(_openCircle.transform.DOScale(Vector3.one, _topOneAnimationTime).SetEase(Ease.OutElastic));
        // Each of the two steps takes 0.15 s, so the pop and the fade last 0.3 s in all.
        _openEffectSequence.Append(DOTween.To(() => _openCircle.color, x => _openCircle.color = x, _transparentColor, _topOneAnimationTime));
    }

    public override void PlayShakeAnimation(Action callback = null)
    {
        // The base shake gets no callback; the given callback is attached only to this class's
        // sequence.
        base.PlayShakeAnimation(null);
        // StopAnimation runs before _animationSequence is replaced with a new sequence.
        StopAnimation();
        _animationSequence = DOTween.Sequence();
        _isAnimatingNow = true;

        Transform top = _topClosed.transform;
        // The lid's starting height is read once, so each step returns it to that y instead of
        // drifting.
        float y = top.localPosition.y;
        if (CurrentState == State.ClosedHot || CurrentState == State.ClosedColledDown)
        {
            // Four 0.15 s steps tilt the lid 7° one way and back, then the other way and back,
            // lifting it 15 units on each tilt. Looped twice, this takes 8 × 0.15 = 1.2 s.
            _animationSequence
                .Append(top.DORotate(new Vector3(0f, 0f, _topDeltaAngle), _topOneAnimationTime)).Join(top.DOLocalMoveY(y + _topDeltaY, _topOneAnimationTime))
                .Append(top.DORotate(Vector3.zero, _topOneAnimationTime)).Join(top.DOLocalMoveY(y, _topOneAnimationTime))
                .Append(top.DORotate(new Vector3(0f, 0f, -_topDeltaAngle), _topOneAnimationTime)).Join(top.DOLocalMoveY(y + _topDeltaY, _topOneAnimationTime))
                .Append(top.DORotate(Vector3.zero, _topOneAnimationTime)).Join(top.DOLocalMoveY(y, _topOneAnimationTime))
                .SetLoops(2);
        }
        else
        {
            // An open lid does not shake, but the wait equals the shake's 1.2 s, so callers see
            // the same length either way.
            _animationSequence.AppendInterval(_topOneAnimationTime * 8);
        }

        if (callback != null)
        {
            // The animating flag is cleared just before the callback runs.
            _animationSequence.OnComplete(() =>
            {
                _isAnimatingNow = false;
                callback();
            });
        }
    }
}
