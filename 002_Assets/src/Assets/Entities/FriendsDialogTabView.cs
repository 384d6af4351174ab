/*
 * Inspector-wired parts of one friends-dialog tab: its button, label, icon, community icon anchor,
 * and a counter object with its label.
 */
using UnityEngine;


namespace Assets.Entities {

	public class FriendsDialogTabView : MonoBehaviour {

		[Header("General")]
		public UIButton Button;
		public UILabel TextLabel;
		public GameObject IconObject;
		public UIWidget CommunityIconPivot;

		[Header("Special")]
		public GameObject CounterObject;
		public UILabel CounterLabel;

	}

}
