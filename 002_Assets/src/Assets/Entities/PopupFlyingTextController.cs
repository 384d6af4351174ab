/*
 * Shows a short-lived text label that rises and fades out at a screen point derived from a world
 * position. The constructor loads the prefab, and Instantiate runs the base check before
 * InstantiateController, which places an inactive copy under the UI root and caches its view. Show
 * converts the position through the main or UI camera and stores a new item. It then clamps the
 * height so the whole rise stays on screen and plays a DOTween sequence that hides the object when
 * it ends or is killed. KillSequence runs before each Show and on Destroy, so only one sequence
 * drives the label at a time.
 */
using UnityEngine;
using Assets.Arch.Mvc;
using DG.Tweening;

namespace Assets.Entities
{
	public class PopupFlyingTextController : Controller
	{
		/// <summary>
		/// Local Y the label rises to; Show also scales it by scaleCoef to reserve room above the
		/// label's start.
		/// </summary>
		private const float _yEndMovePosition = 120f;
		/// <summary>
		/// Length in seconds of the rise; the fade inserted at 1 second lasts 1 second, so both end
		/// together at 2 seconds.
		/// </summary>
		private const float _timeToShow = 2f;

		private PopupFlyingTextView _view;

		/// <summary>
		/// Screen margins in pixels; Show reads only y as the top margin and w as the bottom
		/// margin.
		/// </summary>
		private static readonly Vector4 _sideOffset = new Vector4(10f, 10f, 10f, 10f);

		private Sequence _showSequence;

		public PopupFlyingTextController(PopupFlyingTextItem item, Controller parent) : base(item, parent)
		{
			Prefab = Resources.Load<GameObject>("PopupFlyingTextPrefab");
		}

		public override void InstantiateController()
		{
			base.InstantiateController();

			// The copy stays inactive until Show, so creating the controller puts nothing on
			// screen.
			GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UIRoot.gameObject, Prefab);

			_view = GameObject.GetComponent<PopupFlyingTextView>();

			GameObject.SetActive(false);
		}

		public override bool Instantiate()
		{
			var canBeInstantiated = base.Instantiate();

			if (canBeInstantiated)
			{
				InstantiateController();
			}

			return canBeInstantiated;
		}

		public void Show(string localizedText, Vector2 position, bool isMainCameraDependentPosition = true)
		{
			// Gives a screen-pixel point, taken through the main camera by default or through the
			// UI camera when the flag is false.
			var position2 = isMainCameraDependentPosition
				? MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.MainCamera.WorldToScreenPoint(position)
				: MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera.WorldToScreenPoint(position);

			Item = new PopupFlyingTextItem(localizedText, position2);

			var item = Item as PopupFlyingTextItem;

			// Must come before SetActive(true): killing the old sequence runs its OnKill, which
			// deactivates the object, so a later kill would hide the new popup.
			KillSequence();

			// If InstantiateController has not run, _view is null and Show only stores the item.
			if (_view != null)
			{
				_view.TextLabel.text = item.LocalizedText;

				GameObject.SetActive(true);

				// Resets the label's local Y to 0, so every show starts its rise from the same
				// place.
				_view.TextLabel.transform.localPosition = new Vector3(_view.TextLabel.transform.localPosition.x, 0, _view.TextLabel.transform.localPosition.z);

				_view.Panel.alpha = 1f;

				// Factor applied to the label size and the rise distance. Example: root scale
				// 0.0025, screen height 800, orthographic size 1 gives 2, so the 120 rise becomes
				// 240.
				var scaleCoef = MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.x * Screen.height / MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera.orthographicSize;

				var screenPosition = item.Position;

				var bounds = _view.Bounds;
				bounds.size = new Vector3(bounds.size.x * scaleCoef, bounds.size.y * scaleCoef, bounds.size.z * scaleCoef);

				var offset = _yEndMovePosition * scaleCoef;

				// Top clamp. With height 800, extents.y 20 and offset 240, a y above 800 - 10 - 20
				// - 240 = 530 is pulled down to 530.
				if (screenPosition.y + bounds.extents.y > Screen.height - _sideOffset.y - offset)
				{
					screenPosition.y = Screen.height - _sideOffset.y - bounds.extents.y - offset;
				}

				// Bottom clamp runs second, so it wins when the screen is too short for both
				// margins.
				if (screenPosition.y - bounds.extents.y < _sideOffset.w)
				{
					screenPosition.y = _sideOffset.w + bounds.extents.y;
				}

				// The clamped screen point goes back through the UI camera to place the popup.
				GameObject.transform.position = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(screenPosition);

				// Shared by OnComplete and OnKill, so the popup is hidden whether the animation
				// finishes or is interrupted.
				TweenCallback f = () =>
				{
					GameObject.SetActive(false);
				};

				_showSequence = DOTween.Sequence();
				// Alpha goes from 1 to 0 over the second half of the 2-second rise; Linear ease is
				// set on the whole sequence.
				_showSequence.Append(_view.TextLabel.transform.DOLocalMoveY(_yEndMovePosition, _timeToShow)).
					Insert(1f, DOTween.To(() => _view.Panel.alpha, x => _view.Panel.alpha = x, 0f, 1f)).
					SetEase(Ease.Linear).OnComplete(f).OnKill(f);
			}
		}

		/// <summary>
		/// Nulls the field after killing, so repeated calls do nothing.
		/// </summary>
		private void KillSequence()
		{
			if (_showSequence != null)
			{
				_showSequence.Kill();
				_showSequence = null;
			}
		}
		
		public override void Destroy(Assets.Arch.Mvc.Item item = null)
		{
			// Killed while GameObject still exists, because the OnKill callback deactivates it.
			KillSequence();

			if (GameObject != null)
			{
				Object.Destroy(GameObject);
			}

			base.Destroy(item);
		}
	}
}
