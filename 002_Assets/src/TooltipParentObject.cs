/*
 * Press handler for an object that owns a tooltip. Pressing scales the object to 1.2 and, once it
 * has been held for _longPushTime, shows the tooltip; releasing or dragging restores the scale and
 * hides it. Both showing and hiding go out through TooltipVisibility with DataForFilling.
 */
using Assets.Entities;
using UnityEngine;

[RequireComponent(typeof(WindowToControllerPivotPoint))]
public class TooltipParentObject : MonoBehaviour
{

	private bool _isPushStarted;
	private bool _isPushEnded = true;
	private bool _tooltipShowing;
	private bool _isDragStarted;
	private float _startPushTime;
	private const float _longPushTime = 0f;
	private DoTweenAlpha _alphaController;

	public UIRect ObjectToBounce;
	
	[HideInInspector]
	public delegate void TooltipVisibilityEvent(GameObject objectToLinkWith, object data, bool isShow);
	[HideInInspector]
	public event TooltipVisibilityEvent TooltipVisibility;

	[HideInInspector]
	public object DataForFilling;

	void Start()
	{
		_alphaController = gameObject.GetComponent<DoTweenAlpha>();
	}

	private void OnPress(bool isDown)
	{
		// Acts only on a change of press state, so a repeated press keeps the original start time.
		// After a drag the release is ignored, because the drag already cleared the press.
		if (_isPushStarted != isDown)
		{
			_isPushStarted = isDown;
			_isPushEnded = !isDown;
			_isDragStarted = false;
			BounceToltipParent(isDown);
			if (isDown)
			{
				_startPushTime = Time.time;
			}
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (!_isDragStarted)
		{
			_isPushStarted = false;
			_isPushEnded = false;
			_isDragStarted = true;
			BounceToltipParent(false);
			ShowHideTooltip(false);
		}
	}

	private void FixedUpdate()
	{
		// Checked on each physics step; with a zero threshold, the tooltip appears on the first
		// step after the press.
		if (!_tooltipShowing && _isPushStarted && Time.time - _startPushTime >= _longPushTime)
		{
			ShowHideTooltip(true);
		}
		else if (_tooltipShowing && !_isPushStarted)
		{
			ShowHideTooltip(false);
		}
	}

	private void BounceToltipParent(bool isPressing)
	{
		UITweener scaleTweener;

		if (isPressing)
		{
			scaleTweener = TweenScale.Begin(ObjectToBounce.gameObject, .2f, new Vector3(1.2f, 1.2f, 1.2f));
		}
		else
		{
			scaleTweener = TweenScale.Begin(ObjectToBounce.gameObject, .2f, new Vector3(1f, 1f, 1f));
		}
	}

	private void ShowHideTooltip(bool isShow)
	{
		_tooltipShowing = isShow;
		// With no subscriber, hiding falls back to closing the UI manager's tooltip, while showing
		// only sets the flag.
		if (TooltipVisibility != null)
			TooltipVisibility(gameObject, DataForFilling, isShow);
		else if (!isShow)
			MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseTooltip();
	}
}
