/*
 * Scales a button to To while it is pressed and back to From on release, in response to the
 * OnPress message. Start sets the UIButton's pressed tint to white.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("DoTween/Button Scale")]
public class DoTweenButtonScale : MonoBehaviour
{
	private Transform _cachedTransform;
	public Vector3 From = Vector3.one;
	public Vector3 To = Vector3.one * 1.2f;
	public float duration = 0.2f;

	private void Start ()
	{
		_cachedTransform = transform; 
		var button = _cachedTransform.GetComponent<UIButton>();
		if( button != null )
		{
			button.pressed = Color.white;		
		}
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			AnimatePressed();
		}
		else
		{
			AnimateUnpressed();
		}
	}

	private void AnimatePressed()
	{
		_cachedTransform.DOScale(To, duration);
	}

	private void AnimateUnpressed()
	{
		_cachedTransform.DOScale(From, duration);
	}
}
