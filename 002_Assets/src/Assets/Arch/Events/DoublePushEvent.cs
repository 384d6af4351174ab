/*
 * Positioned event that GetPush returns instead of PushEvent on its double-push branch.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class DoublePushEvent : PositionaryInputEvent
	{
		public DoublePushEvent(Vector2 position) : base(position){}
	}
}
