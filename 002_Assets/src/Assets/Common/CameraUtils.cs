/*
 * Pans, and optionally zooms, the main orthographic camera toward a world point or an object, or
 * keeps it snapped to a moving object for a set time. A move is a DOTween sequence whose setters
 * write the camera, dispatch position or size change events and update the OSP system each step.
 * Its duration comes from the on-screen distance unless the caller gives one. Static fields track
 * one move and one follow at a time, so starting a new move or follow ends the previous one first.
 * The UI stays soft-blocked while a move or follow runs and is unblocked when it completes or
 * ends.
 */
using UnityEngine;
using Assets.Entities;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Events;
using DG.Tweening;

namespace Assets.Common
{
    public static class CameraUtils
    {
        /// <summary>
        /// Sequence of the move in progress; starting another move kills it first.
        /// </summary>
        private static Tween _currentMoveTween = null;
        /// <summary>
        /// Object the current move heads for, or null when the move targets a raw position.
        /// </summary>
        private static GameObject _currentMoveToObject;

        /// <summary>
        /// Timer that schedules the next follow step; it is removed before a new one is added so
        /// only one chain runs.
        /// </summary>
        private static TimerListener _currentFollowUpdateTimer;
        private static GameObject _currentFollowObject;
        /// <summary>
        /// Time.time at which following stops; set to -1 when nothing is followed.
        /// </summary>
        private static float _currentFollowEndTime;

        public static float TimeForMovingToObject(GameObject goalObject)
        {
            UnityEngine.Vector3 goalPosition;

            // Searches the children too, so a pivot point nested under the object is used in place
            // of its own transform.
            WindowToControllerPivotPoint wcPP = goalObject.GetComponentInChildren<WindowToControllerPivotPoint>();
            if (wcPP != null) {
            goalPosition = wcPP.PivotPoint.transform.position;
            } else {
              goalPosition = goalObject.transform.position;
            }
            return TimeForMovingToObject(goalPosition);
        }

        public static float TimeForMovingToObject(UnityEngine.Vector3 position)
        {
            // Distance in screen pixels between the camera and the target, as seen by the cameras.
            UnityEngine.Vector3 deltaPosition = (Toolbox.Instance.UserInterfacesManagerController.MainCamera.WorldToScreenPoint(Camera.main.transform.position) - Camera.main.WorldToScreenPoint(position));
            float distanceX = deltaPosition.magnitude;
			float nearestSize = Toolbox.Instance.CameraMovementController.NearestOrtSize;
            float currentSize = Toolbox.Instance.UserInterfacesManagerController.MainCamera.orthographicSize;
            // Scales the pixel distance by how far the camera is zoomed out relative to its
            // nearest orthographic size, so a zoomed-out view gets longer travel times.
            distanceX *= currentSize/nearestSize;
            float hypo = Mathf.Sqrt(Mathf.Pow(Screen.width, 2) + Mathf.Pow(Screen.height, 2));
            // Distance as a fraction of the screen diagonal, floored to three decimals; e.g. 500
            // px on 1920x1080 (diagonal about 2202.9) gives 0.22697, stored as 0.226 seconds.
            float time = Mathf.Floor((distanceX / hypo) * 1000) / 1000f;
            return time;
        }

        /// <summary>
        /// Rounds short durations: below 0.04 becomes 0, an instant jump, and 0.04 to 0.25 becomes
        /// 0.25 so the pan is visible; e.g. 0.226 turns into 0.25 and 0.03 into 0. Longer times
        /// pass unchanged.
        /// </summary>
        static float SoftTimeForMoving(float time) {
            if (time < 0.25f) {
				if (time < 0.04f) {
					time = 0;
				} else {
					time = 0.25f;
				}
            }
            return time;
        }

        static UnityEngine.Vector3 GetPointToMoveTo(GameObject movingObject)
        {
            var wcPP = movingObject.GetComponent<WindowToControllerPivotPoint>();
            UnityEngine.Vector3 positionToMoveTo;
            if (wcPP != null)
            {
                positionToMoveTo = wcPP.PivotPoint.position;
            }
            else {
                positionToMoveTo = movingObject.transform.position;
            }
            // Keeps the camera's own depth so only x and y change.
            positionToMoveTo.z = Toolbox.Instance.UserInterfacesManagerController.MainCamera.transform.position.z;
            return positionToMoveTo;
        }

        static Tween ZoomToThisObjectAndShowDialog(GameObject movingObject, UnityEngine.Vector3 delta, System.Action callbackAction = null, float timeForMove = -1, float zoom = -1)
        {
            if (movingObject != null)
            {
                UnityEngine.Vector3 positionToMoveTo = GetPointToMoveTo(movingObject);
                return ZoomToThisObjectAndDoAction(positionToMoveTo, delta, callbackAction, timeForMove, zoom);
            }
            // With no object no tween is made, so the caller stores null as the current move.
            return null;
        }

        static Tween ZoomToThisObjectAndDoAction(UnityEngine.Vector3 positionToMoveTo, UnityEngine.Vector3 delta, System.Action callbackAction = null, float timeForMove = -1, float zoom = -1)
        {
            UnityEngine.Vector3 moveTo = positionToMoveTo;
            moveTo.z = Toolbox.Instance.UserInterfacesManagerController.MainCamera.transform.position.z;
            // The delta is added after the depth is copied, so a nonzero delta z still shifts the
            // camera's depth.
            moveTo += delta;
            // Blocks the UI until OnCompleted below unblocks it.
            Toolbox.Instance.UserInterfacesManagerController.BlockSoft(true);
            Toolbox.Instance.CameraMovementController.StopCameraAnimations(false);
            float reqTime;
            // A negative timeForMove, the default, means the duration is derived from the
            // distance.
            if (timeForMove >= 0)
            {
                reqTime = timeForMove;
            }
            else {
                reqTime = SoftTimeForMoving(TimeForMovingToObject(moveTo));
            }
            var moveToObjectSequence = DOTween.Sequence();


            var moveToObjectTween =
                (DOTween.To(() => Toolbox.Instance.UserInterfacesManagerController.MainCamera.transform.position,
                            (UnityEngine.Vector3 newPosition) => {
                                var camera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
                                var oldPosition = camera.transform.position;
                                camera.transform.position = newPosition;
                                GlobalEventDispatcher.Instance.DispatchEvent(
                                    new PositionChangingEvent(oldPosition, newPosition));
                                // Runs on every tween step, so listeners and the OSP system see
                                // each intermediate camera position, not just the end.
                                Toolbox.Instance.OSPSystem.Update();

                            }, moveTo, reqTime)
                .SetEase(Ease.OutCubic));
            moveToObjectSequence.Join(moveToObjectTween);

            // A zoom of zero or below, including the default -1, leaves the orthographic size
            // untouched.
            if (zoom > 0)
            {
                var zoomTween = DOTween.To(() => Toolbox.Instance.UserInterfacesManagerController.MainCamera.orthographicSize,
                            (float newZoom) => {
                                var mainCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
                                // Listeners get the change since the last step, not the absolute
                                // size.
                                var sizeDelta = newZoom - mainCamera.orthographicSize;
                                mainCamera.orthographicSize = newZoom;
                                GlobalEventDispatcher.Instance.DispatchEvent(new SizeChangingEvent(sizeDelta));
                                Toolbox.Instance.OSPSystem.Update();
                            }, zoom, reqTime);
                moveToObjectSequence.Join(zoomTween);
            }
            // Unblocking and the callback both wait for the whole sequence, pan and zoom joined to
            // run in parallel.
            TweenCallback OnCompleted = () =>
            {
                Toolbox.Instance.UserInterfacesManagerController.BlockSoft(false);
                if(callbackAction != null){
                    callbackAction();
                }
            };
            moveToObjectSequence.OnComplete(OnCompleted);
            return moveToObjectSequence;
        }

        public static void MoveToObject(this GameObject movingObject, UnityEngine.Vector3 delta, System.Action callbackAction = null, System.Action beforeMovingAction = null, float timeForMove = -1, float zoom = -1)
        {
            if (beforeMovingAction != null)
            {
                // Runs before the previous move is killed, so it still sees the old move's state.
                beforeMovingAction();
            }
            if (_currentMoveTween != null)
            {
                // Killing completes the old sequence first, which fires its OnCompleted, so its
                // soft block is released and its callback still runs.
                ClearMoveTo();
            }
           var moveToTween = ZoomToThisObjectAndShowDialog(movingObject, delta, callbackAction, timeForMove, zoom);
            _currentMoveTween = moveToTween;
            _currentMoveToObject = movingObject;
        }

		public static void MoveToObject(UnityEngine.Vector3 positionToMoveto, UnityEngine.Vector3 delta, System.Action callbackAction = null, System.Action beforeMovingAction = null, float timeForMove = -1, float zoom = -1)
        {
            if (beforeMovingAction != null)
            {
                beforeMovingAction();
            }

            // Unlike the object overload, this stops camera animations before building the tween
            // as well as inside it.
            Toolbox.Instance.CameraMovementController.StopCameraAnimations(false);

            ClearMoveTo();
            var moveToTween = ZoomToThisObjectAndDoAction(positionToMoveto, delta, callbackAction, timeForMove, zoom);
            _currentMoveTween = moveToTween;
            _currentMoveToObject = null;
        }

        static void ClearMoveTo() 
        {
            if (_currentMoveTween != null)
            {
                // Passing true completes the tween before killing it, so its completion callback
                // runs rather than being dropped.
                _currentMoveTween.Kill(true);
            }
            _currentMoveToObject = null;
        }

        public static void FollowObject(GameObject objectToFollow, UnityEngine.Vector3 offsetFromObject, float followTime, float updatePositionTime = 0.2f)
        {
			// Ends any move or earlier follow before taking over the camera, so one soft block
			// covers the new follow.
			Toolbox.Instance.CameraMovementController.StopCameraAnimations(false);

            ClearMoveTo();
            ClearFollow();
			Toolbox.Instance.UserInterfacesManagerController.BlockSoft(true);
            _currentFollowEndTime = Time.time + followTime;
            _currentFollowObject = objectToFollow;
            // The first step places the camera at once and schedules the following ones.
            UpdateFollowingObject(offsetFromObject, updatePositionTime);

        }

        /// <summary>
        /// Snaps the camera to the followed object plus offset without easing, then reschedules
        /// itself every updatePositionTime seconds until the end time. It needs
        /// _currentFollowObject to be set.
        /// </summary>
        static void UpdateFollowingObject(UnityEngine.Vector3 offsetFromObject, float updatePositionTime) 
        {

            if (_currentFollowUpdateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_currentFollowUpdateTimer);
            }
            var mainCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
            UnityEngine.Vector3 newPosition = _currentFollowObject.transform.position + offsetFromObject;
            newPosition.z = mainCamera.transform.position.z;
            mainCamera.transform.position = newPosition;

            // The check comes after the move, so the last step still places the camera before
            // following stops.
            if (Time.time < _currentFollowEndTime)
            {
                _currentFollowUpdateTimer = TimerDispatcher.Instance.AddListner(updatePositionTime, () => {
                    UpdateFollowingObject(offsetFromObject, updatePositionTime);
                });
            }
            else {
                ClearFollow();
            }
        }

        static void ClearFollow() 
        { 
            if (_currentFollowUpdateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_currentFollowUpdateTimer);
            }
            _currentFollowObject = null;
            _currentFollowEndTime = -1;
			// Also runs when FollowObject clears an old follow, just before that method blocks
			// again.
			Toolbox.Instance.UserInterfacesManagerController.BlockSoft(false);
        }
    }
}
