/*
 * Base for input events: a hidden flag, false by default, and ObjectEventEmitter, which
 * ObjectEventDispatcher sets to the object under the pointer.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public abstract class InputEvent : Event
	{
		public bool IsHiddenEvent;
		public GameObject ObjectEventEmitter;

		public InputEvent (string type) : base(type) {
			IsHiddenEvent = false;
		}
	}
}
