/*
 * Animates a present-box reward drop with the same lid, shake, rotation and burst behaviour as the
 * bag view, storing its DOTween sequences in base-view fields. Fill caches the button's collider
 * and sets the box closed with input off. SetState's open flag later decides whether
 * PlayShakeAnimation moves the lid or only waits. Each Play override runs its base method and
 * StopAnimation before it assigns fresh sequences.
 */
using DG.Tweening;
using DG.Tweening.Core;
using System;
using UnityEngine;

public class RequirementRewardWindowPresentBoxView : RequirementRewardDropBagBaseView
{
	[SerializeField]
	private UISprite _topOpen;

	[SerializeField]
	private UISprite _topClose;

	[SerializeField]
	private UISprite _bottom;

	[SerializeField]
	private UISprite _openEffect;

	[SerializeField]
	private UISprite _openCircle;

	[SerializeField]
	private UISprite _flashCircle;

	private const float _topOneAnimationTime = 0.15f;

	private const float _topDeltaAngle = 7f;

	private const float _topDeltaY = 15f;

	/// <summary>
	/// Set by SetState and read by PlayShakeAnimation to choose between the lid shake and a plain
	/// wait.
	/// </summary>
	private bool _isOpened;

	public RequirementRewardWindowPresentBoxView()
	{
	}

	public void Fill()
	{
		if (this._openCircle != null)
		{
			this._openCircle.gameObject.SetActive(false);
		}
		if (base.Button != null)
		{
			// Fetched only when a button exists; without one, _collider keeps whatever value it
			// had.
			base._collider = base.Button.GetComponent<Collider2D>();
		}
		base._isAnimatingNow = false;
		this.SetState(false, false);
	}

	private void RotateOpenEffect()
	{
		// Killing by id stops every tween tagged with this id, on this view or any other, before a
		// new endless rotation starts.
		DOTween.Kill("OpenEffectRotateTween", false);
		Tween tween = this._openEffect.transform.DORotate(new Vector3(0f, 0f, 360f), 6f, RotateMode.FastBeyond360).SetLoops<Tweener>(-1, LoopType.Restart).SetEase<Tweener>(Ease.Linear).SetId<Tweener>("OpenEffectRotateTween");
	}

	private void RotateSetActive(bool active)
	{
		this._openEffect.gameObject.SetActive(active);
		if (!active)
		{
			// A paused rotation stays alive; the next RotateOpenEffect call kills it before
			// creating a new one.
			DOTween.Pause("OpenEffectRotateTween");
		}
		else
		{
			this.RotateOpenEffect();
		}
	}

	public void SetState(bool willBeOpened, bool isColliderEnabled)
	{
		this._isOpened = willBeOpened;
		this._topOpen.gameObject.SetActive(willBeOpened);
		this._topClose.gameObject.SetActive(!willBeOpened);
		base.EnableCollider(isColliderEnabled);
	}

	public void ShowOpenEffectAnimation()
	{
		this._openCircle.color = Color.white;
		this._openCircle.gameObject.SetActive(true);
		this._openCircle.transform.localScale = Vector3.zero;
		base._openEffectSequence = DOTween.Sequence();
		// The elastic pop to full size takes 0.15 s, then the colour fades to the base's
		// transparent colour in 0.15 s.
		base._openEffectSequence.Append(this._openCircle.transform.DOScale(Vector3.one, 0.15f).SetEase<Tweener>(Ease.OutElastic));
		base._openEffectSequence.Append(DOTween.To(() => this._openCircle.color, delegate(Color x)
		{
			this._openCircle.color = x;
		}, base._transparentColor, 0.15f));
	}

	public override void PlayCompleteOpeningAnimation(Action callback = null)
	{
		base.PlayCompleteOpeningAnimation(callback);
		base.StopAnimation();
		// This sequence stays empty; its only job is to run the completion handler with the
		// caller's callback.
		base._animationSequence = DOTween.Sequence();
		base._isAnimatingNow = true;
		this._openCircle.gameObject.SetActive(false);
		this.RotateSetActive(false);
		if (callback != null)
		{
			base._animationSequence.OnComplete(delegate
			{
				base._isAnimatingNow = false;
				callback();
			});
		}
	}

	public override void PlayShakeAnimation(Action callback = null)
	{
		// The base receives null, so the callback is attached only to this class's sequence.
		base.PlayShakeAnimation(null);
		base.StopAnimation();
		base._animationSequence = DOTween.Sequence();
		base._openEffectSequence = DOTween.Sequence();
		base._isAnimatingNow = true;
		Transform transforms = this._topClose.transform;
		float single = transforms.transform.localPosition.y;
		// The rest height is read when the call is made; the lid peaks 15 units above it.
		float single1 = single + 15f;
		if (!this._isOpened)
		{
			// Tilt to 7 degrees while rising, level and drop back, tilt to -7 while rising, level
			// and drop back: 0.6 s per pass, looped twice for 1.2 s.
			base._animationSequence.Append(transforms.DORotate(new Vector3(0f, 0f, 7f), 0.15f, RotateMode.Fast)).Join(transforms.DOLocalMoveY(single1, 0.15f, false)).Append(transforms.DORotate(new Vector3(0f, 0f, 0f), 0.15f, RotateMode.Fast)).Join(transforms.DOLocalMoveY(single, 0.15f, false)).Append(transforms.DORotate(new Vector3(0f, 0f, -7f), 0.15f, RotateMode.Fast)).Join(transforms.DOLocalMoveY(single1, 0.15f, false)).Append(transforms.DORotate(new Vector3(0f, 0f, 0f), 0.15f, RotateMode.Fast)).Join(transforms.DOLocalMoveY(single, 0.15f, false)).SetLoops<Sequence>(2);
		}
		else
		{
			// A 1.2 s wait, the same length as the closed-lid shake.
			base._animationSequence.AppendInterval(1.2f);
		}
		if (callback != null)
		{
			base._animationSequence.OnComplete(delegate
			{
				base._isAnimatingNow = false;
				callback();
			});
		}
	}

	public override void PlayStartOpeningAnimation()
	{
		base.PlayStartOpeningAnimation();
		base.StopAnimation();
		this.RotateSetActive(true);
		base._flashEffectSequence = DOTween.Sequence();
		// The alpha jumps to 0.41 at start, then climbs to 0.85 while the circle scales to 8.5
		// over 0.4 s, before fading to 0 over 0.4 s.
		base._flashEffectSequence.Append(this._flashCircle.transform.DOScale(8.5f, 0.4f).OnStart(() => {
			this._flashCircle.alpha = 0.41f;
		}));
		base._flashEffectSequence.Join(DOTween.To(() => this._flashCircle.alpha, (float x) => {
			this._flashCircle.alpha = x;
		}, 0.85f, 0.4f));
		base._flashEffectSequence.Append(DOTween.To(() => this._flashCircle.alpha, (float x) => {
			this._flashCircle.alpha = x;
		}, 0f, 0.4f));
	}
}
