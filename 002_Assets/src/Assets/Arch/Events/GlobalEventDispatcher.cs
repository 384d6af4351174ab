/*
 * Process-wide publish/subscribe hub: handlers register per event class, and DispatchEvent calls
 * them in registration order for events of exactly that class. The single instance is created
 * lazily on first use of Instance and keeps its handler lists until entries are removed or
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Entities;

namespace Assets.Arch.Events
{
	public class GlobalEventDispatcher
	{
        /// <summary>
        /// Keyed by the event's exact runtime class; a list may be left empty after removals.
        /// </summary>
        private Dictionary<System.Type, List<Action<Assets.Arch.Events.Event>>> _handlers;

        private static GlobalEventDispatcher _instance;

		#region Properties
		public static GlobalEventDispatcher Instance {
			get {
				if (_instance == null) {
					_instance = new GlobalEventDispatcher ();
				}

				return _instance;
			}
		}
		#endregion

		#region Initializing
		private GlobalEventDispatcher()
		{
            _handlers = new Dictionary<System.Type, List<Action<Assets.Arch.Events.Event>>>();
		}
		#endregion

		#region API
        public void AddEventListener<EventType>(Action<Event> eventHandler)
		{
			System.Type type = typeof(EventType);

			AddEventListener(type, eventHandler);
		}

		/// <summary>
		/// The same handler can be added twice, and then it runs twice per event.
		/// </summary>
		public void AddEventListener(System.Type eventType, Action<Event> eventHandler)
		{
            if (_handlers.ContainsKey(eventType))
            {
                _handlers[eventType].Add(eventHandler);
            }
            else
            {
                _handlers.Add(eventType, new List<Action<Event>>() { eventHandler });
            }
        }

        /// <summary>
        /// No base-class matching: a HiddenEndPushEvent does not reach EndPushEvent subscribers.
        /// Count is re-read on each step, so handlers appended during dispatch run in the same
        /// pass.
        /// </summary>
        public void DispatchEvent(Event inputEvent)
        {
            List<Action<Event>> handlers;

            if( _handlers.TryGetValue(inputEvent.GetType(), out handlers) )
            {
                for (int i = 0; i < handlers.Count; ++i)
                {
                    handlers[i].Invoke(inputEvent);
                }
            }
        }

		public bool HasSpecificListener<EventType>(Action<Event> eventHandler)
		{
			System.Type eventType = typeof(EventType);

            bool result = _handlers.ContainsKey(eventType);
			if( result )
			{
				result &= _handlers[eventType].Contains(eventHandler);
			}

			return result;
		}

		/// <summary>
		/// True even when the type's list has been emptied by RemoveEventListener.
		/// </summary>
		public bool HasListener<EventType>()
		{
			System.Type eventType = typeof(EventType);

			return _handlers.ContainsKey(eventType);
		}


        public void RemoveEventListener<EventType>(Action<Event> eventHandler)
		{
			System.Type eventType = typeof(EventType);

			RemoveEventListener(eventType, eventHandler);
		}

		/// <summary>
		/// Removes the first matching entry only; unknown types are ignored.
		/// </summary>
		public void RemoveEventListener(System.Type eventType, Action<Event> eventHandler)
		{
			if (_handlers.ContainsKey(eventType))
			{
				List<Action<Event>> remaining = new List<Action<Event>>(_handlers[eventType]);
				remaining.Remove(eventHandler);
				_handlers[eventType] = remaining;
			}
		}

		public void RemoveEventListeners<EventType>()
		{
			System.Type eventType = typeof(EventType);

			if (_handlers.ContainsKey(eventType))
			{
				_handlers.Remove(eventType);
			}
		}

		public void RemoveAllListeners()
		{
		    _handlers.Clear();
		}
		#endregion
	}
}
