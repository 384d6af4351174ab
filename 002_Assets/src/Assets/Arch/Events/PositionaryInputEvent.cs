/*
 * Input event with a screen position; all subclasses share the tag "PositionaryInputEvent", so
 * both dispatchers key on the runtime class instead. The copy constructor keeps position and
 * hidden flag but not ObjectEventEmitter.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class PositionaryInputEvent : InputEvent
	{
		public Vector2 Position;

		public PositionaryInputEvent(UnityEngine.Vector2 position) : base("PositionaryInputEvent") {
			Position = position;
		}

		public PositionaryInputEvent (PositionaryInputEvent e) : base("PositionaryInputEvent") {
			Position = e.Position;
			IsHiddenEvent = e.IsHiddenEvent;
		}
	}
}
