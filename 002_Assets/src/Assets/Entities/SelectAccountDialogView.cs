/*
 * Holds the two account panels that the select-account controller fills and wires.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class SelectAccountDialogView : MonoBehaviour
	{
		public SelectAccountVariantView FirstAccount;
		public SelectAccountVariantView SecondAccount;
	}
}
