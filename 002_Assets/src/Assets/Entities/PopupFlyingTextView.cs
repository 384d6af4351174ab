/*
 * Exposes the popup's panel and label, plus bounds centred at zero and sized by the label's width
 * and height.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class PopupFlyingTextView : MonoBehaviour
	{
		public UIPanel Panel;
		public UILabel TextLabel;

		public Bounds Bounds
		{
			get
			{
				return new Bounds(Vector3.zero, new Vector3(TextLabel.width, TextLabel.height));
			}
		}
	}
}
