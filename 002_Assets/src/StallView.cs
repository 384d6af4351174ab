/*
 * Drives the stall's own animator and moves the merchant ship with DOTween between its appear,
 * land and departure points. Each ship method kills the running sequence before starting a new
 * one, so only one move runs at a time. All ship methods do nothing while Ship is null.
 */
using Assets.Entities;
using DG.Tweening;
using UnityEngine;

public class StallView : MonoBehaviour
{
	[SerializeField]
	private Transform _landPoint;
	[SerializeField]
	private Transform _appearPoint;
	[SerializeField]
	private Transform _departurePoint;
	[HideInInspector]
	public GameObject Ship;
	[SerializeField]
	private Animator _stallAnimator;
	private Animator _shipAnimator;
	private Sequence _sequence;

	/// <summary>
	/// The ship's animator is looked up on first use and cached; it stays null until Ship is set.
	/// </summary>
	private Animator _ShipAnimator
	{
		get
		{
			if (_shipAnimator == null && Ship != null)
			{
				_shipAnimator = Ship.GetComponentInChildren<Animator>(true);
			}
			return _shipAnimator;
		}
	}

	public void PlayAnimation(string stateName)
	{
		// Playing is skipped while the stall object is inactive in the hierarchy, and the animator
		// is left as it was.
		if (_stallAnimator.gameObject.activeInHierarchy)
		{
			_stallAnimator.enabled = true;
			_stallAnimator.Play(stateName);
		}
	}

	public void StopAnimations()
	{
		_stallAnimator.enabled = false;
	}

	public void UpdateView(StallItem item)
	{
		_stallAnimator.enabled = true;
		if (item != null && item.Order != null && item.Order.MerchantIsAvailable)
		{
			_stallAnimator.Play("work");
		}
		else
		{
			_stallAnimator.Play("idle");
		}
	}

	public void MakeShipLanded()
	{
		if (Ship != null)
		{
			KillSequence();
			Ship.transform.localPosition = _landPoint.localPosition;
			_ShipAnimator.Play("land");
		}
	}

	public void MakeShipDeparture(int secondsToFlyAway, System.Action callback)
	{
		if (Ship != null)
		{
			KillSequence();
			Ship.transform.localPosition = _landPoint.localPosition;
			_ShipAnimator.Play("up");
			_sequence = DOTween.Sequence();
			// Moving to its own current position for 2 seconds acts as a pause, so the lift-off
			// clip plays before the fly-away motion starts.
			Tweener t = Ship.transform.DOLocalMove(Ship.transform.localPosition, 2f).OnComplete(delegate
			{
				_ShipAnimator.Play("fly_away");
			});
			// The ship then flies to the departure point over secondsToFlyAway seconds and calls
			// back at the end.
			Tweener t2 = Ship.transform.DOLocalMove(_departurePoint.localPosition, secondsToFlyAway).OnComplete(delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
			_sequence.Append(t);
			_sequence.Append(t2);
			_sequence.Play();
		}
	}

	public void MakeShipArrive(int seconds, System.Action callback)
	{
		if (Ship != null)
		{
			KillSequence();
			Ship.transform.localPosition = _appearPoint.localPosition;
			_ShipAnimator.Play("fly_away");
			_sequence = DOTween.Sequence();
			// On arrival the ship is snapped to the land point and plays its landing clip before
			// the callback runs.
			Tweener t = Ship.transform.DOLocalMove(_landPoint.localPosition, seconds).OnComplete(delegate
			{
				MakeShipLanded();
				if (callback != null)
				{
					callback();
				}
			});
			_sequence.Append(t);
			_sequence.Play();
		}
	}

	/// <summary>
	/// Killing without completing drops the pending tweens, so their OnComplete callbacks do not
	/// fire.
	/// </summary>
	private void KillSequence()
	{
		if (_sequence != null)
		{
			_sequence.Kill();
			_sequence = null;
		}
	}
}
