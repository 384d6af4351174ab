/*
 * Zoom input with a signed ZoomDelta: scaled scroll-wheel movement for mouse, change in pinch
 * distance for touch; it has no position and is only dispatched globally.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class SizeChangingEvent : InputEvent
	{
		public float ZoomDelta;

		public SizeChangingEvent(float scrollValue) : base("SizeChangingEvent") {
			ZoomDelta = scrollValue;
		}

		public override string ToString()
		{
			return GetType().ToString() + ':' + ZoomDelta.ToString();
		}
	}
}
