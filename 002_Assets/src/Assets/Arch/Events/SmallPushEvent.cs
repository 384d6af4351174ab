/*
 * Positioned event sent once when a press stays steady for _smallPushTime.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class SmallPushEvent : PositionaryInputEvent
	{
		public SmallPushEvent(UnityEngine.Vector2 position) : base(position){}
	}
}
