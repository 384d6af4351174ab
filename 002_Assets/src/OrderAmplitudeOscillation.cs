/*
 * Plays DOTween rotation wobbles and a fly-away fade on this UI element, keeping at most one
 * sequence at a time. Each new animation first forces the previous one to its end state.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class OrderAmplitudeOscillation : MonoBehaviour
{
	private Sequence _lastAnimation;

	private UIWidget _mainWidget;

	private void Start()
	{
		_mainWidget = GetComponent<UIWidget>();
		MakeClickAnimation();
	}

	public void MakeClickAnimation(Action callback = null)
	{
		StopAnimation();
		_lastAnimation = DOTween.Sequence();
		// Tilts to -15 degrees, swings to 5 and settles at 0, taking 0.8 seconds in total.
		_lastAnimation.Append(base.transform.DORotate(new Vector3(0f, 0f, -15f), 0.25f)).Append(base.transform.DORotate(new Vector3(0f, 0f, 5f), 0.4f)).Append(base.transform.DORotate(Vector3.zero, 0.15f));
		if (callback != null)
		{
			_lastAnimation.AppendCallback(callback.Invoke);
		}
	}

	public void MakeFlyAwayAnimation(Action callback = null)
	{
		StopAnimation();
		_lastAnimation = DOTween.Sequence();
		_lastAnimation.Append(base.transform.DORotate(new Vector3(0f, 0f, -30f), 0.2f));
		// Computed after StopAnimation, so the drop of 250 local units starts from the finished
		// position of any earlier animation.
		Vector3 endValue = base.transform.localPosition + new Vector3(0f, -250f);
		_lastAnimation.Append(DOTween.To(() => base.transform.localPosition, delegate(Vector3 x)
		{
			base.transform.localPosition = x;
		}, endValue, 0.2f));
		// Three 0.1-second fades step the widget's alpha to 0.7, 0.3 and then 0.
		_lastAnimation.Append(DOTween.To(() => _mainWidget.alpha, delegate(float x)
		{
			_mainWidget.alpha = x;
		}, 0.7f, 0.1f));
		_lastAnimation.Append(DOTween.To(() => _mainWidget.alpha, delegate(float x)
		{
			_mainWidget.alpha = x;
		}, 0.3f, 0.1f));
		_lastAnimation.Append(DOTween.To(() => _mainWidget.alpha, delegate(float x)
		{
			_mainWidget.alpha = x;
		}, 0f, 0.1f));
		if (callback != null)
		{
			_lastAnimation.AppendCallback(callback.Invoke);
		}
	}

	private void StopAnimation()
	{
		if (_lastAnimation != null)
		{
			_lastAnimation.Complete();
			_lastAnimation = null;
		}
	}
}
