/*
 * Per-object receiver of dispatched input: a component on a game object maps event classes to
 * callbacks and runs them for events of exactly that class, reporting whether any ran so dispatch
 * can stop bubbling. Removals are queued and applied after each delivered event, so callbacks can
 * unsubscribe while the list is being walked. It can also forward trigger entries of the object's
 * own 2D collider to a single callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Entities;
using Type = System.Type;

namespace Assets.Arch.Events
{
	public class InputListener : MonoBehaviour
	{
		/// <summary>
		/// When true, events are refused and bubble on to the parent.
		/// </summary>
		public bool IsBlocked;

		private Dictionary<Type, List<Action<Assets.Arch.Events.InputEvent>>> _listeners = new Dictionary<Type, List<Action<InputEvent>>>();
		/// <summary>
		/// Pending removals, applied by FinishRemoving; AddListener cancels a pending removal of
		/// the same callback.
		/// </summary>
		private Dictionary<Type, List<Action<Assets.Arch.Events.InputEvent>>> _queueToRemove = new Dictionary<Type, List<Action<InputEvent>>>();
		private Action<Collider2D> _colliderIntersectionListener;
		private Collider2D _collider;

		public enum MarkType { WaitingFullLoading, AlwaysAvailable }

		public MarkType Mark { get; private set; }

		#region initialization
		/// <summary>
		/// New components start in WaitingFullLoading, so they receive nothing until content is
		/// loaded.
		/// </summary>
		public InputListener () {
			IsBlocked = false;

			Mark = MarkType.WaitingFullLoading;
		}
		#endregion

		#region API
		/// <summary>
		/// Returns true only when callbacks for the exact event class ran. A disabled component
		/// returns false without flushing the removal queue, while a blocked or unavailable one
		/// still flushes it.
		/// </summary>
		public bool InputEvent(InputEvent inputEvent)
		{
			if (!enabled) {
				return false;
			}

			bool result = false;

			if( !IsBlocked && IsAvailable && _listeners.ContainsKey(inputEvent.GetType()) && _listeners[inputEvent.GetType()].Count > 0)
			{
				for(int i = 0; i < _listeners[inputEvent.GetType()].Count; i++)
				{
					_listeners[inputEvent.GetType()][i].Invoke(inputEvent);
				}

				result = true;
			}

			FinishRemoving();

			return result;
		}

		public void SetMarkType(MarkType type)
		{
			Mark = type;
		}
		#endregion

		#region Properties
		/// <summary>
		/// AlwaysAvailable always passes; WaitingFullLoading passes once
		/// Toolbox.Instance.ContentIsLoaded is true.
		/// </summary>
		private bool IsAvailable {
			get {
				return (Mark == MarkType.AlwaysAvailable) || (Mark == MarkType.WaitingFullLoading && Toolbox.Instance.ContentIsLoaded);
			}
		}

		/// <summary>
		/// Returns the live dictionary itself, so changes made through it affect dispatch.
		/// </summary>
		public Dictionary<Type, List<Action<InputEvent>>> Listeners
		{
			get {
				return _listeners;
			}
		}
		#endregion

		#region ColliderInput
		/// <summary>
		/// Makes the object's Collider2D a trigger and keeps one callback, replacing any earlier
		/// one; with no Collider2D nothing is stored.
		/// </summary>
		public void AddColliderListener(Action<Collider2D> intersectionListener)
		{
			if (_collider == null)
			{
				_collider = gameObject.GetComponent<Collider2D>();
			}

			if (_collider != null)
			{
				_collider.isTrigger = true;
				_colliderIntersectionListener = intersectionListener;
			}
		}

		public void RemoveColliderListener()
		{
			if (_collider != null)
			{
				_collider.isTrigger = false;
			}

			_colliderIntersectionListener = null;
		}

		/// <summary>
		/// Passes this object's own collider to the callback, not the collider that entered.
		/// </summary>
		private void OnTriggerEnter2D(Collider2D other)
		{
			if (_colliderIntersectionListener != null)
			{
				_colliderIntersectionListener(_collider);
			}
		}
		#endregion

		#region ClassInput
		/// <summary>
		/// Ignores a callback already registered for the type.
		/// </summary>
		public void AddListener(Type currentEvent, Action<InputEvent> listener)
		{
			Type eventType = currentEvent;
			if (!_listeners.ContainsKey (eventType)) {
				_listeners.Add(eventType, new List<Action<InputEvent>>());
			}

			if (!_listeners [eventType].Contains (listener)) {
				_listeners [eventType].Add(listener);
			}

			if (_queueToRemove.ContainsKey (eventType) && _queueToRemove [eventType].Contains (listener)) {
				_queueToRemove [eventType].Remove (listener);
			}
		}

        public void AddListener<Event>(Action<InputEvent> listener)
		{
			AddListener (typeof(Event), listener);
		}

		/// <summary>
		/// Drops the type's whole list at once rather than through the queue.
		/// </summary>
		public void RemoveAllListenersOfType<InputEvent>()
		{
			Type eventType = typeof(InputEvent);
			if (_listeners.ContainsKey (eventType)) {
				_listeners.Remove (eventType);
			}
		}

		/// <summary>
		/// Only queues the removal; the callback keeps running until the next FinishRemoving.
		/// </summary>
		public void RemoveListener(Type currentEvent, Action<InputEvent> listener)
		{
			Type eventType = currentEvent;

			if (!_queueToRemove.ContainsKey (eventType)) {
				_queueToRemove.Add (eventType, new List<Action<InputEvent>>());
			}

			if (!_queueToRemove [eventType].Contains (listener)) {
				_queueToRemove [eventType].Add (listener);
			}
		}
        
        public void RemoveListener<Event>( Action<InputEvent> listener)
		{
            RemoveListener (typeof(Event), listener);
		}

		public void RemoveAllListeners()
		{
			_listeners.Clear ();
		}

		/// <summary>
		/// Queued entries for types with no list are skipped; the queue is always emptied.
		/// </summary>
		public void FinishRemoving()
		{
			for( int i = 0; i < _queueToRemove.Count; i++)
			{
				for( int j = 0; j < _queueToRemove.ElementAt(i).Value.Count; j++)
				{
					KeyValuePair<Type, List<Action<InputEvent>>> pair = _queueToRemove.ElementAt(i);

					if (_listeners.ContainsKey(pair.Key))
					{
						_listeners[pair.Key].Remove(pair.Value[j]);
					}
				}
			}

			_queueToRemove.Clear ();
		}

		/// <summary>
		/// Checks only the live lists, so a callback queued for removal still counts until the
		/// queue is flushed; CountAllListeners counts the same way.
		/// </summary>
		public bool HasListener(Type currentEvent, Action<InputEvent> listener)
		{
			Type eventType = currentEvent;
			bool result = true;

			result &= _listeners.ContainsKey (eventType);
			if (result) {
				result &= _listeners [eventType].Contains (listener);
			}

			return result;
		}

		public bool HasListener<Event>( Action<InputEvent> listener)
		{
            return HasListener (typeof(Event), listener);
		}

		public int CountAllListeners()
		{
			int result = 0;

			for (int i = 0; i < _listeners.Count; i++) {
				result += _listeners.ElementAt (i).Value.Count;
			}

			return result;
		}
		#endregion
	}
}
