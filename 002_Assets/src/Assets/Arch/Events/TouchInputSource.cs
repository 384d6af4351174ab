/*
 * Touch implementation of the gesture pollers, tracking touch 0 while exactly one finger is down;
 * two fingers give pinch zoom instead. Presses start on TouchPhase.Began and end on Ended or
 * Canceled. Unlike the mouse version, small and long presses let the finger drift by less than
 * ErrorSize on each axis.
 */
using System;
using UnityEngine;

namespace Assets.Arch.Events
{
	public class TouchInputSource : InputSource
	{
		public TouchInputSource()
		{
			// Ten pixels on either axis separate a steady press from a drag.
			ErrorSize = new Vector2(10f, 10f);
		}

		#region Reaction
		/// <summary>
		/// With no touch, returns the screen centre using integer division, so a width of 1081
		/// gives x = 540.
		/// </summary>
		public override Vector2 GetPushPosition()
		{
			Vector2 result = new Vector2(Screen.width / 2, Screen.height / 2);
			if (Input.touchCount > 0) {
				result = Input.GetTouch(0).position;
			}

			return result;
		}

		/// <summary>
		/// Same timing rules as a mouse tap, but only when a single touch ends or is canceled; a
		/// finger lifted while another stays down is never a tap.
		/// </summary>
		public override PositionaryInputEvent GetPush()
		{
			float time = Time.time;

			if ( (time - _lastClickTime >= _timeBetweenClicks || time - _lastPushTime <= _timeBetweenDoublePush) && Input.touchCount == 1) {
				if (Input.GetTouch(0).phase == TouchPhase.Ended
					|| Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					if (time < _pushStartTime + _longPushTime
						&& time < _pushStartTime + _smallPushTime
						&& !_swipe 
                        && !_longPushStarted
						&& !_smallPushStarted
                        && !_doublePush)
					{
						_pushStarted = false;
						_pushStartedForSmall = false;
						_pushPosition = Input.GetTouch (0).position;
						_lastClickTime = time;

						if ( _pushStartTime != -1f && _timeBetweenDoublePush >= ( time - _lastPushTime ) )
						{
							_pushStartTime = -1f;
							_pushStartTimeForSmall = -1f;
							_doublePush = true;
							return new DoublePushEvent (_pushPosition);
						}

						_pushStartTime = -1f;
						_pushStartTimeForSmall = time;
						_doublePush = false;
						_lastPushTime = time;

						return new PushEvent(_pushPosition);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Skipped while a drag, long press or double push is active. Worked example: fingers 200
		/// px apart last frame and 180 px now give +20 when pinching in, and spreading from 180 to
		/// 200 gives -20. Changes within 0.0001 are dropped.
		/// </summary>
		public override InputEvent GetSizeChanging()
		{
			if (Input.touchCount == 2 && !_doublePush && !_longPushStarted && !_swipe) {
				// Store both touches.
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);

				// Find the position in the previous frame of each touch.
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

				if(Math.Abs(deltaMagnitudeDiff) > 0.0001)
				{
					return new SizeChangingEvent (deltaMagnitudeDiff);
				}
			}

			return null;
		}

		/// <summary>
		/// Needs one touch and _pushStarted; for example, with _pushPosition at (50,50), a touch at
		/// (50,59) gives nothing, while (50,61) gives a step and becomes the new reference.
		/// </summary>
		public override PositionaryInputEvent GetSwipe()
		{
			if (Input.touchCount == 1) {
				Vector2 oldPosition, newPosition;
				oldPosition = _pushPosition;
				newPosition = new Vector2 (0f, 0f);
				if (Input.touchCount == 1) {
					newPosition = Input.GetTouch (0).position;
				}

				Vector2 swipeDelta = oldPosition - newPosition;

				swipeDelta = new Vector2 (Math.Abs (swipeDelta.x), Math.Abs (swipeDelta.y));
				if (Input.touchCount == 1
					&&
					(swipeDelta.x >= ErrorSize.x || swipeDelta.y >= ErrorSize.y)
				    && _pushStarted)
				{
					_swipe = true;
					_pushPosition = newPosition;
					return new PositionChangingEvent (oldPosition, newPosition);
				}
			}
			return null;
		}

		/// <summary>
		/// Fires once _smallPushTime after Began if the finger stayed strictly within ErrorSize of
		/// the press point. closeEnough is taken before Began resets _pushPosition, but the time
		/// check fails on that frame anyway, so the earlier value never fires.
		/// </summary>
		public override PositionaryInputEvent GetSmallPush()
		{
			if (Input.touchCount == 1)
			{
				Vector2 currentFirstFingerPos = Input.GetTouch (0).position;

				Vector2 delta = currentFirstFingerPos - _pushPosition;
				bool closeEnough = Math.Abs (delta.x) < ErrorSize.x && Math.Abs (delta.y) < ErrorSize.y;

				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					_pushStartedForSmall = true;
					_pushPosition = currentFirstFingerPos;
					_pushStartTimeForSmall = Time.time;
				}

				if (closeEnough
					&& Time.time >= _pushStartTimeForSmall + _smallPushTime
				    && _pushStartedForSmall
				    && !_swipe 
                    && !_smallPushStarted
				    && !_doublePush)
				{
					_smallPushStarted = true;
					_pushStartTimeForSmall = -1f;
					// Re-anchors to the current point so later drag measurement starts here.
					_pushPosition = currentFirstFingerPos;
					return new SmallPushEvent (_pushPosition);
				}
			}

			return null;
		}

		/// <summary>
		/// Same shape as GetSmallPush but with _longPushTime; it alone sets _pushStartTime, which
		/// GetPush's timing test depends on.
		/// </summary>
		public override PositionaryInputEvent GetLongPush()
		{
			if ( Input.touchCount == 1 )
			{
				Vector2 currentFirstFingerPos = Input.GetTouch (0).position;

				Vector2 delta = currentFirstFingerPos - _pushPosition;
				bool closeEnough = Math.Abs (delta.x) < ErrorSize.x && Math.Abs (delta.y) < ErrorSize.y;

				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					_pushStarted = true;
					_pushPosition = currentFirstFingerPos;
					_pushStartTime = Time.time;
				}

				if (_pushStartTime != -1f
					&& closeEnough
					&& Time.time >= _pushStartTime + _longPushTime
				    && _pushStarted
				    && !_swipe 
                    && !_longPushStarted
				    && !_doublePush)
				{
					_longPushStarted = true;
					_pushStartTime = -1f;
					_pushPosition = currentFirstFingerPos;
					return new LongPushEvent (_pushPosition);
				}
			}

			return null;
		}

		/// <summary>
		/// A release counts when the only touch ends, or, with two touches, when both end in the
		/// same frame; lifting one of two fingers does not count. All press flags clear, but an
		/// EndPushEvent is made only after a drag, long press or small press.
		/// </summary>
		public override PositionaryInputEvent GetEndOfPush()
		{
			if (Input.touchCount > 0) {
				bool firstCond = ( Input.GetTouch (0).phase == TouchPhase.Canceled || Input.GetTouch (0).phase == TouchPhase.Ended );
				bool firstEvent = Input.touchCount == 1 && firstCond;
				bool secondEvent = Input.touchCount == 2 && ( Input.GetTouch(1).phase == TouchPhase.Canceled || Input.GetTouch(1).phase == TouchPhase.Ended ) && firstCond;

				if (firstEvent || secondEvent)
				{
					_pushStarted = false;
					_pushStartedForSmall = false;
					_doublePush = false;
					if ( _swipe || _longPushStarted || _smallPushStarted )
					{
						_swipe = false;
						_longPushStarted = false;
						_smallPushStarted = false;
						_pushStartTime = -1f;
						_pushStartTimeForSmall = -1f;
						_pushPosition = Input.GetTouch(0).position;
						return new EndPushEvent(_pushPosition);
					}
				}
			}

			return null;
		}

        /// <summary>
        /// Gated by the click cooldown and a single touch; sets _pushStarted so drags can start
        /// even when push-family polling is off.
        /// </summary>
        public override PositionaryInputEvent GetHiddenPush()
        {
            float time = Time.time;
            if (time - _lastClickTime >= _timeBetweenClicks && Input.touchCount == 1)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    _pushStarted = true;
                    _pushPosition = Input.GetTouch(0).position;

                    return new HiddenPushEvent(Input.GetTouch (0).position);
                }
            }

            return null;
        }

        /// <summary>
        /// Only a single ending touch counts; because start times are cleared here, GetPush must be
        /// polled first.
        /// </summary>
        public override PositionaryInputEvent GetEndOfHiddenPush()
        {
            if (Input.touchCount > 0) {
				bool firstEvent = Input.touchCount == 1 && ( Input.GetTouch (0).phase == TouchPhase.Canceled || Input.GetTouch (0).phase == TouchPhase.Ended );

				if (firstEvent)
				{
					_pushStartTime = -1f;
					_pushStartTimeForSmall = -1f;
					_pushStarted = false;
					_swipe = false;
					_longPushStarted = false;
					_smallPushStarted = false;

					return new HiddenEndPushEvent (Input.GetTouch(0).position);
                }
            }

            return null;
        }
        #endregion
	}
}
