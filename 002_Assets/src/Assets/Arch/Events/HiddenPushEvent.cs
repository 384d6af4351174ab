/*
 * Hidden-flagged event sent on the frame a press begins.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class HiddenPushEvent : PositionaryInputEvent
	{
		public HiddenPushEvent(UnityEngine.Vector2 position) : base(position) {
			IsHiddenEvent = true;
		}
	}
}
