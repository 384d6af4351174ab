/*
 * Drives the main orthographic camera for a 2D field. It pans while the user drags, zooms on
 * global size-changing events and glides on after release. It also shakes, follows a dragged
 * object and keeps the view inside a background collider. Init wires the input-listener handlers
 * and the global size-change handler, measures the bounds and grants every permission. Two flag
 * sets work together: _eventsPermissions decides which handlers may run, and _eventsNowActive
 * records the gesture in progress. A swipe only proceeds after a push, and a release clears every
 * active flag. Move, zoom and shake tweens are each stored in _cameraMovingSequence, and most new
 * gestures kill the stored one first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Assets.Entities;
using Assets.Arch.Events;
using Event = Assets.Arch.Events.Event;

namespace Assets.Common.CameraScripts {
	using Vector3 = UnityEngine.Vector3;
	using Vector4 = UnityEngine.Vector4;
	public class CameraMovementController : MonoBehaviour {
		#region General view auto mode

		[Header("GENERAL MODE")]
		[Header("Movement")]
		#region Field
		[Header("Left(X) Top(Y) Right(Z) Bottom(W)")]
		public Vector4 GeneralBackgroundSoftBoundsSize;
		#endregion
		[Header("Other")]
		[Header("Left(X) Top(Y) Right(Z) Bottom(W)")]
		public Vector4 DraggingObjectStayingCameraZonePercentes = new Vector4(0.4f, 0.7f, 0.4f, 0.3f);
		[Header("Should rise form 0 to 1")]
		public AnimationCurve GeneralSlowMovementCurve;
		[Space(10)]
		public float GeneralTweakingSpeedCoef = 1f;
		public float GeneralInfluenceCoefMoving = 1f;

		[Space(10)]
		public float GeneralNearestOrtSize = 8f;
		public float GeneralFarestOrtSize = 20f;
		public float GeneralOrtSizeBounds = 1f;
		public float GeneralInfluenceCoefSizeChanging = 1f;
		public float GeneralOrthoZoomSpeedOnDevices = 0.02f;
		[Header("Size changing", order = 0)]
		[Header("Should fall form 1 to 0", order = 1)]
		public AnimationCurve GeneralSizeChangingInfluenceCurve;

		[Space(10)]
		public float ReturningFromMapFinalTweakingSize = 12f;
		public float ReturningFromMapTweakingTime = 0.5f;

		#endregion
		#region Tweaking
		[Header("Tweaking")]
		public float GeneralTweakingTime = 1f;
		public int CurtainEffectPauseTime = 1;

		[HideInInspector]
		public float MinFollowingDragSpeedCoef = 0.5f;
		[HideInInspector]
		public float MaxFollowingDragSpeedCoef = 1f;
		#endregion

		[HideInInspector]
		public Transform MainViewBorders;

		#region Other fields
		private InputListener _mainInputListener;

		/// <summary>
		/// Last applied swipe movement and the time it was applied; UserEventFinished turns them
		/// into a release velocity.
		/// </summary>
		private Vector3 _lastSwipeDelta;
		private float _lastSwipeTimeMark;

		/// <summary>
		/// Thresholds under which a tween is skipped and the target value is set at once.
		/// </summary>
		private float _minTweakingSizeChange = 0.05f;
		private Vector3 _minTweakingMove = new Vector3(0.05f, 0.05f, 0.05f);

		private Bounds _backgroundBounds;
		private Bounds _expandedBackgroundBounds;

		private Vector3 _lastPushPosition;

		private const float _maxPositiveDeltaScrollForActivatingBirdEyeMode = 10f;
		private const float _maxNegativeDeltaScrollForReturnToGeneralMode = -5f;
		private float _deltaScrollForActivatingBirdEyeMode;
		/// <summary>
		/// Permission flags, changed only by SetEventPermissions and SetEnabled, decide which
		/// handlers may act; the active flags record the gesture or tween now running.
		/// </summary>
		private CameraEvent _eventsPermissions;
		private CameraEvent _eventsNowActive;
		public Camera Camera {
			get;
			private set;
		}

		/// <summary>
		/// The latest move, zoom or shake tween, kept so StopCameraAnimations can kill it.
		/// </summary>
		private Tweener _cameraMovingSequence;
		#endregion

		#region Properties

		#region Get from GeneralSettigns
		#region GENERAL
		[HideInInspector]
		private Vector4 _backgroundSoftBoundsSize {
					get {
				return GeneralBackgroundSoftBoundsSize;
			}
		}
		private AnimationCurve _slowMovementCurve {
					get {
				return GeneralSlowMovementCurve;
			}
		}

		private float _tweakingSpeedCoef {
					get {
				return GeneralTweakingSpeedCoef;
			}
		}
		private float _influenceCoefMoving {
					get {
				return GeneralInfluenceCoefMoving;
			}
		}

		private AnimationCurve _sizeChangingInfluenceCurve {
					get {
				return GeneralSizeChangingInfluenceCurve;
			}
		}
		public float NearestOrtSize {
					get {
				return GeneralNearestOrtSize;
			}
		}
		[HideInInspector]
		public float FarestOrtSize {
					get {
				return GeneralFarestOrtSize;
			}
		}
		[HideInInspector]
		private float _ortSizeBounds {
					get {
				return GeneralOrtSizeBounds;
			}
		}
		[HideInInspector]
		private float _influenceCoefSizeChanging {
					get {
				return GeneralInfluenceCoefSizeChanging;
			}
		}
		[HideInInspector]
		private float _orthoZoomSpeedOnDevices {
					get {
				return GeneralOrthoZoomSpeedOnDevices;
			}
		}

		[HideInInspector]
		public float TweakingTime {
					get {
				return GeneralTweakingTime;
			}
		}

		/// <summary>
		/// Settle targets for zoom, one GeneralOrtSizeBounds inside each hard limit.
		/// </summary>
		private float _nearestOrtSizeWithOffset {
					get {
				return NearestOrtSize + _ortSizeBounds;
			}
		}
		private float _farestOrtSizeWithOffset {
					get {
				return FarestOrtSize - _ortSizeBounds;
			}
		}
		#endregion
		#endregion
		public event Action<Event> OnPushOnField;
		public event Action<Event> OnCameraViewZoneChanged;
		#endregion
		/// <summary>
		/// Does nothing but fetch the camera unless MainViewBorders is assigned. The InputListener
		/// must sit on the parent GameObject. Bounds are computed before SetEnabled, so no handler
		/// can run with unset bounds.
		/// </summary>
		public void Init() {
			Camera = UnityEngine.Camera.main;
			_deltaScrollForActivatingBirdEyeMode = 0f;
			if(MainViewBorders != null) {
				_mainInputListener = transform.parent.gameObject.GetComponent<InputListener>();
				StopCameraAnimations();

				_mainInputListener.AddListener<HiddenPushEvent>(FieldPush);
				_mainInputListener.AddListener<PositionChangingEvent>(Swipe);
				_mainInputListener.AddListener<HiddenEndPushEvent>(UserEventFinished);
				_mainInputListener.AddListener<HiddenLongPushEvent>(UserEventFinished);
				
				LinkGlobalEvents();
				CalculateBounds();
				SetEnabled(true);
			}
		}

		public void LinkGlobalEvents() {
			GlobalEventDispatcher.Instance.AddEventListener<SizeChangingEvent>(SizeChanged);
		}

		/// <summary>
		/// Without a Collider2D both bounds keep their previous values, which are the default
		/// zero-size Bounds if this has never succeeded, and only a debug message is logged.
		/// </summary>
		private void CalculateBounds() {
			var background_collider = MainViewBorders.GetComponent<Collider2D>();
			if(background_collider != null) {
				_backgroundBounds = background_collider.bounds;
				_expandedBackgroundBounds = _backgroundBounds.AddOffset(_backgroundSoftBoundsSize);
			}
			else {
				SystemInformationController.Debug("Background object has no collider! Check this in editor");
			}
		}
		/// <summary>
		/// Disabling also clears the swipe history, so a later release does not glide with the old
		/// velocity.
		/// </summary>
		public void SetEnabled(bool shouldBeEnabled) {
			SetEventPermissions(CameraEvent.All, shouldBeEnabled);
			if(!shouldBeEnabled) {
				_lastSwipeDelta = Vector3.zero;
				_lastSwipeTimeMark = 0f;
			}
		}

		/// <summary>
		/// Every requested bit must be permitted: asking for Swipe | SizeChange fails when only
		/// Swipe is set.
		/// </summary>
		public bool IsEventsAvaliable(CameraEvent events) {
			return (_eventsPermissions & events) == events;
		}
		public void SetEventPermissions(CameraEvent options, bool willBeSet) {
			if(willBeSet) {
				_eventsPermissions = _eventsPermissions | options;
			}
			else {
				_eventsPermissions = _eventsPermissions & ~options;
			}
		}
		private void SetEventState(CameraEvent events, bool shouldBeEnabled) {
			_eventsNowActive = shouldBeEnabled ? _eventsNowActive | events : _eventsNowActive & ~events;
		}
		private bool IsEventActive(CameraEvent events) {
			return (_eventsNowActive & events) == events;
		}

		#region Moving events processing

		/// <summary>
		/// Marks the push active, which Swipe requires. It then stops any running tween so a touch
		/// catches a gliding camera, notifies listeners and closes open interfaces.
		/// </summary>
		private void FieldPush(InputEvent e) {
			if(IsEventsAvaliable(CameraEvent.HiddenPush) && Toolbox.Instance.ContentIsLoaded) {
				var e_position = e as HiddenPushEvent;

				SetEventState(CameraEvent.HiddenPush, true);
				_lastPushPosition = Camera.ScreenToWorldPoint(e_position.Position);
				StopCameraAnimations();

				OnPushOnField?.Invoke(e);

				if(Toolbox.Instance.ContentIsLoaded) {
					Toolbox.Instance.UserInterfacesManager.CloseAll();
					Toolbox.Instance.OverlayMainPanel.CloseAllPanels(true);
				}
			}
		}
		/// <summary>
		/// The world-space finger movement has z zeroed and is scaled, then subtracted from the
		/// camera position so the field follows the finger. If the shifted view would leave the
		/// expanded bounds, the whole step is dropped rather than clamped. For example, a finger
		/// moving 2 world units right moves the camera 2 units left.
		/// </summary>
		private void Swipe(InputEvent e) {
			if(IsEventsAvaliable(CameraEvent.Swipe) && Toolbox.Instance.ContentIsLoaded && 
				IsEventActive(CameraEvent.HiddenPush)
				) {
				var e_position = e as PositionChangingEvent;

				SetEventState(CameraEvent.Swipe, true);
				SetEventState(CameraEvent.SizeChange | CameraEvent.FollowDragObject, false);
				StopCameraAnimations();
				var cameraToPositionDelta = Camera.ScreenToWorldPoint(e_position.To) - Camera.ScreenToWorldPoint(e_position.From);
				cameraToPositionDelta.z = 0f;
				cameraToPositionDelta *= _influenceCoefMoving;

				var newBounds = UnityCameraExt.Bounds(Camera, -cameraToPositionDelta);
				if(_expandedBackgroundBounds.Contains(newBounds)) {
					_lastSwipeDelta = cameraToPositionDelta;
					_lastSwipeTimeMark = Time.time;
					Camera.transform.position -= _lastSwipeDelta;
					Toolbox.Instance.OSPSystem.Update();

					if(Toolbox.Instance.ContentIsLoaded) {
						Toolbox.Instance.UserInterfacesManager.CloseAll();
						Toolbox.Instance.OverlayMainPanel.CloseAllPanels(true);
					}
				}
			}
		}

		/// <summary>
		/// Worked example with sizes 8 and 20 and a current size of 14: the normalized size is 0.5,
		/// and say the curve gives 0.5. A ZoomDelta of 50 with influence 1 becomes 50 * 1.5 * 0.02
		/// = 1.5, so the size becomes 15.5, clamped to [8, 20]. The size is set at once, before any
		/// settle tween.
		/// </summary>
		private void SizeChanged(Event e) {
			if(IsEventsAvaliable(CameraEvent.SizeChange) && Toolbox.Instance.ContentIsLoaded) {
				var e_scale = e as SizeChangingEvent;

				SetEventState(CameraEvent.SizeChange, true);
				SetEventState(CameraEvent.Swipe | CameraEvent.FollowDragObject, false);
				StopCameraAnimations();
				var deltaZoom = e_scale.ZoomDelta * _influenceCoefSizeChanging;
				var coef = _sizeChangingInfluenceCurve.Evaluate((Camera.orthographicSize - NearestOrtSize) / (FarestOrtSize - NearestOrtSize));
				deltaZoom *= 1f + coef;

				deltaZoom *= _orthoZoomSpeedOnDevices;

				var finalSize = Camera.orthographicSize + deltaZoom;
				finalSize = Math.Max(finalSize, NearestOrtSize);
				finalSize = Math.Min(finalSize, FarestOrtSize);

				// When the new view crosses the background, a return move starts. Passing true to
				// the size tween below leaves that move tween running instead of killing it.
				bool haveToReturnToBoundsNow = false;
				Camera.orthographicSize = finalSize;
				if(!_backgroundBounds.Contains(UnityCameraExt.BoundsOnScale(Camera, finalSize))) {
					TweakingFromBorders();
					haveToReturnToBoundsNow = true;
				}

				// Each flag is false only when the size lies inside a margin: with 8, 20 and 1, a
				// size of 8.5 tweens to 9, and 19.6 tweens to 19.
				var cameraZoomingToNear = Math.Max(finalSize, _nearestOrtSizeWithOffset) == finalSize;
				var cameraZoomingToFar = Math.Min(finalSize, _farestOrtSizeWithOffset) == finalSize;
				
				if(!cameraZoomingToNear) {
					StartCameraTweakingSizeChange(_nearestOrtSizeWithOffset, haveToReturnToBoundsNow);
				}else if(!cameraZoomingToFar) {
					StartCameraTweakingSizeChange(_farestOrtSizeWithOffset, haveToReturnToBoundsNow);
				}
				if(Toolbox.Instance.ContentIsLoaded) {
					Toolbox.Instance.UserInterfacesManager.CloseAll();
					Toolbox.Instance.OverlayMainPanel.CloseAllPanels(true);
				}
			}
		}

		/// <summary>
		/// Only after a swipe or follow does the camera glide. Velocity is the last delta * coef /
		/// seconds since that delta: 0.2 units 0.05 s ago with coef 1 gives 4 units/s. The target
		/// is velocity * TweakingTime further along. A view already outside the background instead
		/// tweens to the fitted position. All active flags, including the push, are cleared last.
		/// </summary>
		public void UserEventFinished(InputEvent e) {
			if(IsEventActive(CameraEvent.Swipe) || IsEventActive(CameraEvent.FollowDragObject)) {
				var currentCameraBounds = UnityCameraExt.Bounds(Camera);
				Vector3 finalCameraPos = Camera.transform.position;
				if(!_backgroundBounds.Contains(currentCameraBounds)) {
					//add some force to camera if it's border exited background
					finalCameraPos = GetCameraPositionToFitInBounds();
				}
				else {
					Vector3 tweakingDeltaPosition =
							_lastSwipeDelta * _tweakingSpeedCoef / (Time.time - _lastSwipeTimeMark)
					;
					finalCameraPos = Camera.transform.position - tweakingDeltaPosition * TweakingTime;
				}
				StartCameraTweakingMove(finalCameraPos);
			}
			SetEventState(CameraEvent.All, false);
		}

		/// <summary>
		/// With needToComplete true the tween keeps running and only the Tweaking flag is cleared.
		/// </summary>
		public void StopCameraAnimations(bool needToComplete = false) {
			if(_cameraMovingSequence != null) {
				SetEventState(CameraEvent.Tweaking, false);
				if(!needToComplete) {
					_cameraMovingSequence.Kill();
				}
			}
		}
		/// <summary>
		/// Depth is always kept. A move of at most 0.05 on both x and y snaps and calls back at
		/// once. A target whose view leaves the expanded bounds does nothing, and the callback is
		/// not called. By default the duration is TweakingTime / GeneralInfluenceCoefMoving. Each
		/// tween step moves, notifies and, when outside the background, calls TweakingFromBorders,
		/// which replaces this tween with a return move.
		/// </summary>
		public void StartCameraTweakingMove(Vector3 finalTweakingPosition, bool completePreviousTweaking = false, float time = -1f, Action callback = null, AnimationCurve overridedCurve = null) {
			if(IsEventsAvaliable(CameraEvent.Tweaking)) {
				var finalPosition = finalTweakingPosition;
				finalPosition.z = Camera.transform.position.z;

				var delta = (finalPosition - Camera.transform.position).Abs();
				if(delta.x > _minTweakingMove.x || delta.y > _minTweakingMove.y) {
					if(_expandedBackgroundBounds.Contains(UnityCameraExt.BoundsOnPosition(Camera, finalPosition))) {
						StopCameraAnimations(completePreviousTweaking);
						SetEventState(CameraEvent.Tweaking, true);
						_cameraMovingSequence = DOTween.To(
							() => Camera.transform.position,
							x => {
								//to limit "magic user movements"
								var cameraBounds = UnityCameraExt.BoundsOnPosition(Camera, x);
								Camera.transform.position = x;
								OnCameraViewZoneChanged?.Invoke(null);
								if(!_backgroundBounds.Contains(cameraBounds)) {
									TweakingFromBorders();
								}
							},
							finalPosition,
							time > 0f ? time : TweakingTime / _influenceCoefMoving)
							.SetEase(overridedCurve != null ? overridedCurve : _slowMovementCurve)
							.OnComplete(() => {
								OnCameraViewZoneChanged?.Invoke(null);
								SetEventState(CameraEvent.Tweaking, false);
								callback?.Invoke();
							})
							.SetId("MovingTweaking");
					}
				}
				else {
					Camera.transform.position = finalPosition;
					callback?.Invoke();
					OnCameraViewZoneChanged?.Invoke(null);
				}
			}
		}

		/// <summary>
		/// Works like StartCameraTweakingMove for orthographic size, but does not check the target
		/// against bounds and uses DOTween's default ease.
		/// </summary>
		public void StartCameraTweakingSizeChange(float finalTweakingOrtSize, bool completePreviousTweaking = false, float time = -1f) {
			if(IsEventsAvaliable(CameraEvent.Tweaking)) {
				if(Math.Abs(finalTweakingOrtSize - Camera.orthographicSize) > _minTweakingSizeChange) {
					StopCameraAnimations(completePreviousTweaking);
					SetEventState(CameraEvent.Tweaking, true);
					_cameraMovingSequence = DOTween.To(
						() => Camera.orthographicSize,
						x => {
							var cameraBounds = UnityCameraExt.BoundsOnScale(Camera, x);
							Camera.orthographicSize = x;
							OnCameraViewZoneChanged?.Invoke(null);
							if(!_backgroundBounds.Contains(cameraBounds)) {
								TweakingFromBorders();
							}
						},
						finalTweakingOrtSize,
						time > 0f ? time : TweakingTime / _influenceCoefMoving)
						.OnComplete(() => {
							OnCameraViewZoneChanged?.Invoke(null);
							SetEventState(CameraEvent.Tweaking, false);
						})
						.SetId("SizeChangeTweaking");
				}
				else {
					Camera.orthographicSize = finalTweakingOrtSize;
					OnCameraViewZoneChanged?.Invoke(null);
				}
			}
		}
		/// <summary>
		/// Replaces the current tween with a shake; it ignores permissions and does not set the
		/// Tweaking flag.
		/// </summary>
		public void MakeEarthTremor(float time, float strength = 3f, int vibrato = 10, Action callback = null) {
			StopCameraAnimations();
			_cameraMovingSequence = Camera.DOShakePosition(time, strength, vibrato);
			if(callback != null) { 
				_cameraMovingSequence.OnComplete(new TweenCallback(callback));
			}
		}

		/// <summary>
		/// Moves only when the view shifted by the offset stays inside the background bounds.
		/// Marking the follow active makes the next release glide or settle like a swipe.
		/// </summary>
		public void FollowDraggingObject(Vector3 finalPos, float timeToReachGoal = -1f) {
			if(IsEventsAvaliable(CameraEvent.FollowDragObject)) {
				var cameraOffset = finalPos - Camera.transform.position;
				var deltaBounds = UnityCameraExt.Bounds(Camera, cameraOffset);

				if(_backgroundBounds.Contains(deltaBounds)) {
					SetEventState(CameraEvent.FollowDragObject, true);
					SetEventState(CameraEvent.Swipe | CameraEvent.SizeChange, false);
					StopCameraAnimations();
					StartCameraTweakingMove(
						finalPos,
						time: timeToReachGoal);
					Toolbox.Instance.OSPSystem.Update();
				}
			}
		}

		/// <summary>
		/// Casts a ray from each view corner toward the background center on the BackgroundCollider
		/// layer. A hit at the corner itself adds nothing. The longest corner-to-hit vector alone
		/// is added to the camera position, not the sum of all of them.
		/// </summary>
		private Vector3 GetCameraPositionToFitInBounds() {
			Bounds currentCameraBounds = UnityCameraExt.Bounds(Camera);
			var bordersPoints = new List<Vector2> {
				new Vector2(currentCameraBounds.min.x, currentCameraBounds.min.y),
				new Vector2(currentCameraBounds.min.x, currentCameraBounds.max.y),
				new Vector2(currentCameraBounds.max.x, currentCameraBounds.max.y),
				new Vector2(currentCameraBounds.max.x, currentCameraBounds.min.y)
			};
			Vector2 finalPositionOffset = Vector2.zero;
			RaycastHit2D raycastHit2d;
			for(int i = 0; i < bordersPoints.Count; i++) {
				var point = bordersPoints[i];
				raycastHit2d = Physics2D.Raycast(point, _backgroundBounds.center - point.ToVector3(), Mathf.Infinity, 1 << LayerMask.NameToLayer("BackgroundCollider"));
				if(raycastHit2d.collider != null) {
					if(raycastHit2d.point != point) {
						//get success raycast to border
						var vectorToBorder = raycastHit2d.point - point;
						if(vectorToBorder.magnitude > finalPositionOffset.magnitude) {
							finalPositionOffset = vectorToBorder;
						}
					}
				}
				else {
					// A corner with no hit is skipped after logging.
					SystemInformationController.Debug("2D always have intersection.\nCamera can't be returned to normal bounds!\nCamera pos: " + Camera.transform.position);
				}
			}
			return finalPositionOffset.ToVector3() + Camera.transform.position;
		}
		/// <summary>
		/// Often runs from inside a tween setter, so the tween being stepped is killed and replaced
		/// by a move toward the fitted position.
		/// </summary>
		private void TweakingFromBorders() {
			//move camera a bit to the center by own will to show users how much he offended poor camera 
			StopCameraAnimations();

			StartCameraTweakingMove(GetCameraPositionToFitInBounds(), true);
		}

		/// <summary>
		/// Instant jump that keeps depth; it does no bounds check, raises no event and leaves any
		/// running tween alive.
		/// </summary>
		public void ChangeCameraPosition(Vector3 woorldCoordinates) {
			var mainCoordinates = woorldCoordinates;
			mainCoordinates.z = Camera.transform.position.z;

			Camera.transform.position = mainCoordinates;
		}

		#endregion
	}
}
