/*
 * Holds the prefab component for one extra offer reward: its icon sprite and its count label.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class BuyCurrencyOfferProductView : MonoBehaviour
	{
		public UISprite ProductIcon;
		public UILabel Count;
	}
}
