/*
 * Long-press event with the hidden flag set; InputSource sends one to objects right after every
 * LongPushEvent.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class HiddenLongPushEvent : LongPushEvent
	{
		public HiddenLongPushEvent (UnityEngine.Vector2 position) : base(position) {
			IsHiddenEvent = true;
		}

		public HiddenLongPushEvent(PositionaryInputEvent e) : base(e.Position) {
			IsHiddenEvent = true;
		}
	}
}
