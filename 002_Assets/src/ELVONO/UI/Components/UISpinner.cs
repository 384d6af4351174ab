/*
 * Shows or hides a loading indicator, spinning its target clockwise at rotationSpeed degrees per
 * second while shown.
 */
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
	public class UISpinner : UIComponent
	{
		[SerializeField]
		RectTransform target;

		bool rotationEnabled;


		[SerializeField]
		private float rotationSpeed = 5f;

		public void ShowSpinner()
		{
			gameObject.SetActive(true);
			rotationEnabled = true;
		}

		public void HideSpinner()
		{
			gameObject.SetActive(false);
			rotationEnabled = false;
		}

		void Update () {
			if (rotationEnabled) {
				// At the default speed of 5 and 60 fps, one frame turns about 0.08 degrees.
				target.transform.Rotate(0f,0f,-rotationSpeed*Time.deltaTime);		
			}
		}
	}
}
