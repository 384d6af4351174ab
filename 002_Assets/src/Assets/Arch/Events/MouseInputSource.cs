/*
 * Mouse implementation of the gesture pollers, driven by the left button. Presses are recorded by
 * GetLongPush, GetSmallPush and GetHiddenPush, drags by GetSwipe, releases by GetEndOfPush,
 * GetPush and GetEndOfHiddenPush, and the scroll wheel gives zoom.
 */
using System;
using UnityEngine;
using Assets.Entities;

namespace Assets.Arch.Events
{
	public class MouseInputSource : InputSource
	{
		private int _zoomSpeed = 250;

		public MouseInputSource()
		{
			// A 4-pixel move on either axis starts a drag.
			ErrorSize = new Vector2(4f, 4f);
		}

		#region Reaction
		public override Vector2 GetPushPosition()
		{
			return Input.mousePosition;
		}

		/// <summary>
		/// A tap needs release before _smallPushTime: with the press at 2.0 s, a release at 2.25 s
		/// gives a PushEvent, while by 2.3 s GetSmallPush has fired and blocks it. Either branch
		/// resets _pushStartTime, and _pushStartTimeForSmall is set to the release time.
		/// </summary>
		public override PositionaryInputEvent GetPush()
		{
			float time = Time.time;

			if (time - _lastClickTime >= _timeBetweenClicks || time - _lastPushTime <= _timeBetweenDoublePush)
			{
				if (Input.GetMouseButtonUp(0)
					&& time < _pushStartTime + _longPushTime
					&& time < _pushStartTime + _smallPushTime
					&& !_swipe && !_longPushStarted 
                    && !_doublePush && !_smallPushStarted)
				{
					_pushStartedForSmall = false;
					_pushStarted = false;
					_pushPosition = Input.mousePosition;
					_lastClickTime = time;

					if ( _pushStartTime != -1f && _timeBetweenDoublePush >= ( Time.time - _lastPushTime ) )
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

			return null;
		}

		/// <summary>
		/// Scaled by frame time and _zoomSpeed: a wheel value of 0.1 at 0.016 s per frame gives 0.1
		/// × 0.016 × 250 = 0.4.
		/// </summary>
		public override InputEvent GetSizeChanging()
		{
			float d = Input.GetAxis("Mouse ScrollWheel");

			if (d != 0f) {
				return new SizeChangingEvent(d * Time.deltaTime * _zoomSpeed);
			}

			return null;
		}

		/// <summary>
		/// Measures from _pushPosition and then moves it there, so each event covers movement since
		/// the last one: starting at (100,100), (103,100) gives nothing and (104,100) gives a step.
		/// Only fires while _pushStarted.
		/// </summary>
		public override PositionaryInputEvent GetSwipe()
		{
			Vector2 oldPosition, newPosition;
			oldPosition = _pushPosition;
			newPosition = Input.mousePosition;

			Vector2 swipeDelta = oldPosition - newPosition;

			swipeDelta = new Vector2(Math.Abs(swipeDelta.x), Math.Abs(swipeDelta.y));
			if (swipeDelta.x >= ErrorSize.x || swipeDelta.y >= ErrorSize.y)
			{
				if (_pushStarted) {
					_swipe = true;
					_pushPosition = newPosition;
					return new PositionChangingEvent(oldPosition, newPosition);
				}
			}
			return null;
		}

		/// <summary>
		/// The cursor must sit exactly on the press point; a one-pixel move blocks the small press.
		/// </summary>
		public override PositionaryInputEvent GetSmallPush()
		{

			Vector2 currentPos = Input.mousePosition;

			if (Input.GetMouseButtonDown(0)
			    && !_pushStartedForSmall)
			{
				_pushStartedForSmall = true;
				_pushPosition = Input.mousePosition;
				_pushStartTimeForSmall = Time.time;
			}

			if (_pushPosition == currentPos
			    && Time.time >= _pushStartTimeForSmall + _smallPushTime
			    && _pushStartedForSmall
			    && !_swipe
			    && !_smallPushStarted
			    && !_doublePush)
			{
				_smallPushStarted = true;
				_pushStartTimeForSmall = -1f;
				return new SmallPushEvent(_pushPosition);
			}

			return null;
		}

		/// <summary>
		/// Same exact-position rule, after _longPushTime; this is the only place _pushStartTime is
		/// set, and GetPush's timing test needs it.
		/// </summary>
		public override PositionaryInputEvent GetLongPush()
		{
			Vector2 currentPos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0) && !_pushStarted)
			{
				_pushStarted = true;
				_pushPosition = Input.mousePosition;
				_pushStartTime = Time.time;
			}

			if (_pushStartTime != -1f
				&& _pushPosition == currentPos
			    && Time.time >= _pushStartTime + _longPushTime
			    && _pushStarted
			    && !_swipe
			    && !_longPushStarted 
                && !_doublePush)
			{
				_longPushStarted = true;
				_pushStartTime = -1f;
				return new LongPushEvent(_pushPosition);
			}

			return null;
		}

		/// <summary>
		/// Any release clears the press flags, but an EndPushEvent comes only after a drag, long
		/// press or small press; a plain tap gets none.
		/// </summary>
		public override PositionaryInputEvent GetEndOfPush()
		{
			if (Input.GetMouseButtonUp(0))
			{
				_pushStarted = false;
				_pushStartedForSmall = false;
				_doublePush = false;
				if (_swipe || _longPushStarted || _smallPushStarted )
				{
					_swipe = false;
					_longPushStarted = false;
					_smallPushStarted = false;
					_pushStartTime = -1f;
					_pushStartTimeForSmall = -1f;
					_pushPosition = Input.mousePosition;
					return new EndPushEvent(_pushPosition);
				}
			}

			return null;
		}

        /// <summary>
        /// Also sets _pushStarted, so drags work even when push-family polling is off.
        /// </summary>
        public override PositionaryInputEvent GetHiddenPush()
        {
            float time = Time.time;
            if (time - _lastClickTime >= _timeBetweenClicks)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    _pushStarted = true;
                    _pushPosition = Input.mousePosition;
					return new HiddenPushEvent(Input.mousePosition);
                }
            }

            return null;
        }

        /// <summary>
        /// Must run after GetPush in a frame, since clearing _pushStartTime makes GetPush's time
        /// check fail.
        /// </summary>
        public override PositionaryInputEvent GetEndOfHiddenPush()
        {
            if (Input.GetMouseButtonUp(0))
            {
                _pushStartTime = -1f;
                _pushStartTimeForSmall = -1f;
				_pushStarted = false;
				return new HiddenEndPushEvent(Input.mousePosition);
            }

            return null;
        }
        #endregion
    }
}
