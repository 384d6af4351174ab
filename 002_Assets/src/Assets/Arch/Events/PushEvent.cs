/*
 * Positioned event for a tap released before _smallPushTime has passed.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class PushEvent : PositionaryInputEvent
	{
		public PushEvent(UnityEngine.Vector2 position) : base(position){}
	}
}
