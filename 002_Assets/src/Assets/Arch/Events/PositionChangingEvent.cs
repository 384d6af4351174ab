/*
 * One drag step between two screen points; the inherited Position equals From, so object dispatch
 * hits whatever lies under the drag's previous point.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class PositionChangingEvent : PositionaryInputEvent
	{
		public Vector2 From;
		public Vector2 To;

		public PositionChangingEvent(Vector2 from, Vector2 to) : base(from)
		{
			From = from;
			To = to;
		}

		public override string ToString()
		{
			return GetType().ToString() + ": from " + From.ToString() + ": to " + To.ToString();
		}
	}
}
