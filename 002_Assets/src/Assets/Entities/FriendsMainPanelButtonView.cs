/*
 * Gives the friends main-panel button a reference to its notification object.
 */
using UnityEngine;


namespace Assets.Entities {

	public class FriendsMainPanelButtonView : MonoBehaviour {

		public GameObject NotificationObject;

	}

}
