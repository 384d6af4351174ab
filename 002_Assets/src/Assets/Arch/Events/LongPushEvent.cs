/*
 * Positioned event sent once when a press stays in place for _longPushTime.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class LongPushEvent : PositionaryInputEvent
	{
		public LongPushEvent(UnityEngine.Vector2 position) : base(position){}
	}
}
