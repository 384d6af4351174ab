/*
 * Wraps an emoji-aware input field as a search box: every finished edit forwards the entered text
 * through the serializable OnSearchSubmit event, which can be wired in the inspector. The end-edit
 * listener is attached while the component is enabled and removed when it is disabled. The
 * background's styling comes from the shared search input config.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using ELVONO.UI.Components;
using ELVONO.UI.Core;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Config;

namespace ELVONO.UI.Components
{
	public class UISearchInput : UIComponent
	{
		[SerializeField]
		protected Image backgroundImage;

		[SerializeField]
		protected InputFieldWithEmoji inputField;

		public SearchSubmitEvent OnSearchSubmit;

		public void UpdateConfiguration(UISearchInputConfig config)
		{
			UIExtentions.UpdateConfiguration (backgroundImage, config.backgroundImageConfig);
		}

		void Start()
		{
			if(applyConfig)
			{
				UpdateConfiguration (UIConfig.searchInputConfig);
			}
		}

		/// <summary>
		/// The placeholder text changes only when the placeholder carries a Text component;
		/// otherwise the call does nothing.
		/// </summary>
		public void setPlaceHolderText(string text) {
			if (inputField.placeholder != null && inputField.placeholder.GetComponent<Text> () != null) {
				inputField.placeholder.GetComponent<Text> ().text = text;
			}
		}

		public void ResetText() {
			inputField.text = string.Empty;
			inputField.ForceUpdate ();
		}

		protected override void Awake()
		{
			applyConfig = false;

			base.Awake ();

			Initialize ();
		}

		protected void Initialize()
		{
		}

		private void OnEnable()
		{
			// Subscribing in OnEnable and unsubscribing in OnDisable keeps one listener per enable
			// and stops search events while the component is disabled.
			inputField.onEndEdit.AddListener (onEndEditEvent);
		}
		private void OnDisable()
		{
			inputField.onEndEdit.RemoveListener (onEndEditEvent);
		}

		void onEndEditEvent(string text)
		{
			Debug.Log ("onEndEditEvent");
			OnSearchSubmit.Invoke (text);
		}

		void onValueChangeEvent(string text)
		{
			Debug.Log ("onValueChangeEvent");
			OnSearchSubmit.Invoke (text);
		}
		
		[System.Serializable]
		public class SearchSubmitEvent : UnityEvent<string> { }
	}
}
