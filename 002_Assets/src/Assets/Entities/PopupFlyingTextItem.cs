/*
 * Immutable data for one flying-text popup: its text and the screen position worked out in Show.
 */
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
	public class PopupFlyingTextItem : Item
	{
		public string LocalizedText { get; private set; }
		public Vector3 Position { get; private set; }

		public PopupFlyingTextItem(string localizedText, Vector3 positionInMainCamera)
		{
			LocalizedText = localizedText;
			Position = positionInMainCamera;
		}
	}
}
