/*
 * Shows a caption on a button and, when clicked, passes the button's stored id to a
 * caller-supplied callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
	public class UIOptionsMenuButton : MonoBehaviour
	{
		[SerializeField]
		private Button button;

		[SerializeField]
		private Text text;

		private Action<string> _clickEvent;

		private string _id;

		public void SetupButton(string id, string btnText, Action<string> clickEvent)
		{

			_id = id;
			_clickEvent = clickEvent;
			text.text = btnText;
			// The listener reads _id and _clickEvent at click time, so it uses the latest
			// SetupButton values.
			button.onClick.AddListener (delegate {
				_clickEvent.Invoke(_id);
			});
		}
	}
}
