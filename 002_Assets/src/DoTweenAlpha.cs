/*
 * Fades the alpha of the NGUI UIRect on the same object between 0 and 1 with DOTween. Only one
 * fade exists at a time: each call kills the previous tween, so a replaced fade never runs its
 * callback. SetToState sets alpha instantly.
 */
using UnityEngine;
using DG.Tweening;
using System;

[AddComponentMenu("DoTween/Alpha")]
public class DoTweenAlpha : MonoBehaviour
{
	private UIRect _uiRect;
	private Tween _tweener;
	public float TimeToFadeIn = 0.65f;
	public float TimeToFadeOut = 0.6f;

	private void FindPanel()
	{
		if( _uiRect == null )
			_uiRect = gameObject.GetComponent<UIRect>();
	}

	public void FadeOut(Action actionCallback = null)
	{
		Fade(false, actionCallback);
	}

	public void FadeIn(Action actionCallback = null)
	{
		Fade(true, actionCallback);
	}

	public void SetToState(bool isVisibleState)
	{
		if( _tweener != null )
		{
			_tweener.Kill();
			_tweener = null;
		}

		int newAlpha = isVisibleState ? 1 : 0;

		FindPanel();
		_uiRect.alpha = newAlpha;
	}

	private void Fade(bool isFadeIn, Action actionCallback = null)
	{
		if( _tweener != null )
		{
			_tweener.Kill();
			_tweener = null;
		}

		int newAlpha = isFadeIn ? 1 : 0;

		FindPanel();
		// The tween reads and writes alpha through these lambdas and starts from the current
		// value, so an interrupted fade continues from where it stopped.
		_tweener = DOTween.To( () => _uiRect.alpha
		                      , (x) => _uiRect.alpha = x
		                      , newAlpha, isFadeIn ? TimeToFadeIn : TimeToFadeOut );

		if( actionCallback != null )
			_tweener.OnComplete(() => actionCallback());
	}
}
