/*
 * Delivers a positioned event to the object at its screen point, then bubbles up through parents
 * until an InputListener reports it handled.
 */
using Assets.Arch.Events;
using Assets.Common;
using UnityEngine;

namespace Assets.Arch.Events
{
	public class ObjectEventDispatcher
	{

		public ObjectEventDispatcher() {}

		/// <summary>
		/// Accepts only positioned events; the direct cast throws for others, such as
		/// SizeChangingEvent.
		/// </summary>
		public void DispatchEvent(InputEvent inputEvent)
		{
			PositionaryInputEvent positionaryInputEvent = (PositionaryInputEvent)inputEvent;

			bool collisionCheck = true;

			Transform targetObject = ObjectFindingUtils.GetGameObjectAtPosition(positionaryInputEvent.Position, collisionCheck);
			bool wasCaught = false;

			// The emitter is the first object hit, even when a parent ends up handling the event.
			inputEvent.ObjectEventEmitter = targetObject != null ? targetObject.gameObject : null;
			
			InputListener eventHandler = null;
			while( !wasCaught && targetObject != null)
			{
				eventHandler = targetObject.GetComponent<InputListener>();

				if( eventHandler != null )
				{
					wasCaught = eventHandler.InputEvent(inputEvent);
				}

				if( !wasCaught )
				{
					targetObject = targetObject.transform.parent;
				}
			}
		}
	}
}
