/*
 * Pulses the object's scale up to ScaleFactor and back to 1; with the defaults 1.2 and 0.3, each
 * half lasts 0.15 seconds.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("DoTween/Bump")]
public class DoTweenBump : MonoBehaviour 
{
	private Transform _transform;
	public float ScaleFactor = 1.2f;
	public float DurationTime = 0.3f;

	void Start () 
	{
		_transform = transform;
	}

	public void PlayBump()
	{
		Sequence sequence = DOTween.Sequence();
		sequence.Append( transform.DOScale(ScaleFactor, DurationTime/2));
		sequence.Append( transform.DOScale(1, DurationTime / 2));
	}
}
