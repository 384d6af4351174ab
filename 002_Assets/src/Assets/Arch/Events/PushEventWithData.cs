/*
 * Push event that also holds a q instance, given with the position and read-only afterwards; q
 * holds one bool flag.
 */
using UnityEngine;

namespace Assets.Arch.Events
{
	public class PushEventWithData : PushEvent
	{
		public class q
		{
			public bool MovingShouldBeAccepted;
		}

		public PushEventWithData.q InnerData { get; private set; }

		public PushEventWithData(Vector2 position, PushEventWithData.q data) : base(position) {
			InnerData = data;
		}
	}
}
