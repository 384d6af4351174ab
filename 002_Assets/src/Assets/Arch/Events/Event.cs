/*
 * Base event: a string type tag and an optional payload, both fixed once constructed.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public abstract class Event
	{

		public string Type { get; protected set; }

		public object Data { get; protected set; }

		public Event(string type, object data = null)
		{
			Type = type;
			Data = data;
		}
	}
}
