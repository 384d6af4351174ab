/*
 * End-of-push event with the hidden flag set, built from a position or from another positioned
 * event's position.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class HiddenEndPushEvent : EndPushEvent
	{
		public HiddenEndPushEvent(UnityEngine.Vector2 position) : base(position) {
			IsHiddenEvent = true;
		}

		public HiddenEndPushEvent (PositionaryInputEvent e) : base(e.Position) {
			IsHiddenEvent = true;
		}
	}
}
