/*
 * Per-frame gesture recogniser shared by mouse and touch. Subclasses read raw input and keep
 * shared flags and times, and GetInputEventAndDispatch polls them in a fixed order, sends the
 * results to objects under the pointer and then some of them to global subscribers. The pollers
 * share state, so one poller's writes decide what later pollers see in the same frame. Permission
 * bits switch single gestures off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Arch.Events;
using Assets.Entities;

namespace Assets.Arch.Events
{
	public abstract class InputSource
	{
		/// <summary>
		/// Set by each tap; taps and hidden presses wait _timeBetweenClicks seconds after it.
		/// </summary>
		protected float _lastClickTime;
		protected float _timeBetweenClicks = .28f;

		protected float _longPushTime = 1f;
		protected float _smallPushTime = .3f;
		/// <summary>
		/// Start times use -1 for not started.
		/// </summary>
		protected float _pushStartTime = -1f;
		protected float _pushStartTimeForSmall = -1f;
		protected float _lastPushTime = -1f;
		protected float _timeBetweenDoublePush = .2f;

		protected bool _pushStarted = false;
		protected bool _pushStartedForSmall = false;
		protected bool _swipe = false;
		protected bool _smallPushStarted = false;
		protected bool _longPushStarted = false;
		protected bool _doublePush = false;
		/// <summary>
		/// Pixel movement on either axis beyond which a press counts as a drag.
		/// </summary>
		public Vector2 ErrorSize;

		protected Vector2 _pushPosition;

		private InputSourceEvent _eventPermissions;

		#region Input
		public abstract Vector2 GetPushPosition();

		public abstract PositionaryInputEvent GetPush();

		public abstract PositionaryInputEvent GetSwipe();

		public abstract PositionaryInputEvent GetLongPush();

		public abstract PositionaryInputEvent GetSmallPush();

		public abstract PositionaryInputEvent GetEndOfPush();

		public abstract InputEvent GetSizeChanging();

		public abstract PositionaryInputEvent GetHiddenPush();

		public abstract PositionaryInputEvent GetEndOfHiddenPush();
		#endregion

		/// <summary>
		/// Toolbar types during which push-family events are still polled.
		/// </summary>
		private List<Type> _exceptionToolbars = new List<Type>()
		{
			typeof(MovableArrowController)
		};

		private ObjectEventDispatcher _eventDispatcher = new ObjectEventDispatcher();

		public InputSource()
		{
			SetPermissions(InputSourceEvent.All, true);
		}

		public void SetPermissions(InputSourceEvent options, bool willBeSet)
		{
			if (willBeSet) {
				_eventPermissions |= options;
			} else {
				_eventPermissions &= ~options;
			}
		}

		/// <summary>
		/// True only when every requested bit is set; asking for Push and SmallPush with only Push
		/// set gives false.
		/// </summary>
		public bool IsEventsAvaliable(InputSourceEvent events)
		{
			return (_eventPermissions & events) == events;
		}

		/// <summary>
		/// GetPush runs before GetEndOfHiddenPush, which resets _pushStartTime on release; in the
		/// reverse order a tap would never pass GetPush's time check. GetPush also needs
		/// _pushStartTime set by GetLongPush, so with LongPush off no taps come through.
		/// </summary>
		public void GetInputEventAndDispatch()
		{
			InputEvent swipeEvent = null;
			InputEvent endOfPushEvent = null;
			InputEvent pushEvent = null;
			InputEvent smallPushEvent = null;
			InputEvent longPushEvent = null;
			InputEvent sizeChangeEvent = null;
			InputEvent hiddenPushEvent = null;
			InputEvent hiddenEndOfPush = null;
			
			if (IsEventsAvaliable(InputSourceEvent.Swipe)) {
				swipeEvent = GetSwipe();
			}
			// && binds tighter than ||: push-family events are polled when a UI manager exists
			// with no active toolbar and no popup, or when the active toolbar is an excepted type,
			// whatever popup is open.
			if( Toolbox.Instance.UserInterfacesManager != null &&
			   Toolbox.Instance.UserInterfacesManager.ActiveToolbar == null &&
			   Toolbox.Instance.UserInterfacesManager.ActivePopupPanel == null
			   ||  Toolbox.Instance.UserInterfacesManager != null &&
			   Toolbox.Instance.UserInterfacesManager.ActiveToolbar != null && _exceptionToolbars.Contains(Toolbox.Instance.UserInterfacesManager.ActiveToolbar.GetType())
			   ) {
				endOfPushEvent = GetEndOfPush();
				if (IsEventsAvaliable(InputSourceEvent.Push)) {
					pushEvent = GetPush();
				}
				if (IsEventsAvaliable(InputSourceEvent.SmallPush)) {
					smallPushEvent = GetSmallPush();
				}
				if (IsEventsAvaliable(InputSourceEvent.LongPush)) {
					longPushEvent = GetLongPush();
				}
			} else {
				_swipe = false;
			}
			
			if (IsEventsAvaliable(InputSourceEvent.HiddenPush)) {
				hiddenPushEvent = GetHiddenPush();
			}
			hiddenEndOfPush = GetEndOfHiddenPush();

			// Object order: hidden push, hidden end, long, hidden long, swipe, end, push, small;
			// null entries are skipped.
			List<InputEvent> inputEvents = new List<InputEvent>();
			inputEvents.Add(hiddenPushEvent);
			inputEvents.Add(hiddenEndOfPush);
			inputEvents.Add(longPushEvent);
			if (longPushEvent != null) {
				inputEvents.Add(new HiddenLongPushEvent(longPushEvent as PositionaryInputEvent));
			}
			inputEvents.Add(swipeEvent);
			inputEvents.Add(endOfPushEvent);
			inputEvents.Add(pushEvent);
			inputEvents.Add(smallPushEvent);

			for(int i=0; i<inputEvents.Count; i++) {
				if (inputEvents[i] != null) {
					_eventDispatcher.DispatchEvent(inputEvents[i]);
				}
			}

			// Size changes go only to global subscribers; long, small and hidden long presses go
			// only to objects.
			if (IsEventsAvaliable(InputSourceEvent.SizeChange))
			{
				sizeChangeEvent = GetSizeChanging();
			}

			if (sizeChangeEvent != null)
			{
				GlobalEventDispatcher.Instance.DispatchEvent(sizeChangeEvent);
			}

			if (swipeEvent != null)
			{
				GlobalEventDispatcher.Instance.DispatchEvent(swipeEvent);
			}

			if (endOfPushEvent != null) {
				GlobalEventDispatcher.Instance.DispatchEvent(endOfPushEvent);
			}

			if (pushEvent != null) {
				GlobalEventDispatcher.Instance.DispatchEvent(pushEvent);
			}

			if (hiddenPushEvent != null) {
				GlobalEventDispatcher.Instance.DispatchEvent(hiddenPushEvent);
			}
			if (hiddenEndOfPush != null) {
				GlobalEventDispatcher.Instance.DispatchEvent(hiddenEndOfPush);
			}
		}

		public void DispatchCustomEvent(InputEvent e) {
			if (e != null) {
				_eventDispatcher.DispatchEvent(e);
			}
		}
	}
}
