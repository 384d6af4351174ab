/*
 * Positioned event sent on release after a drag, a long press or a small press.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class EndPushEvent : PositionaryInputEvent
	{
		public EndPushEvent(Vector2 position) : base(position){}
	}
}
