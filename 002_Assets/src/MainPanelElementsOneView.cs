/*
 * Shows one resource as an icon and a count, or as "?" when the resource is unknown, and hides
 * itself when the type is null. If the icon carries a UIButton, Awake hooks it up so a click
 * raises OnButtonClicked with the resource type currently shown.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class MainPanelElementsOneView : MonoBehaviour
{
	public UISprite Icon;
	public UILabel Count;

	private UIButton _button;

	[HideInInspector] public int ThisElemenetOrderedNumber;


	// Events
	public event Action<ResourceType> OnButtonClicked;

	public ResourceType ElementResource { get; private set; }

	public void SetResourceItem(bool unknown, ResourceType resourceType, int countToDisplay, bool reddishColor)
	{
		ElementResource = resourceType;

		// A null type hides the whole element and skips the rest, so the Icon and Count states
		// stay as they were.
		gameObject.SetActive(ElementResource != null);
		if (ElementResource == null)
			return;

		Icon.gameObject.SetActive(!unknown);
		Count.gameObject.SetActive(true);

		if (unknown)
		{
			Count.text = "?";
		}
		else
		{
			Icon.SetSprite(ElementResource.PrefabForUIName);
			if (_button != null)
			{
				_button.SetButtonSprite(ElementResource.PrefabForUIName);
			}

			Count.text = countToDisplay.ToString();
			// Red when reddishColor is set; otherwise a fixed hex color.
			Count.color = reddishColor ? Color.red : UnityColorExt.FromHex(new Color(), "575554FF");
		}
	}

	private void Awake()
	{
		// When the icon has no UIButton, _button stays null and clicks never raise
		// OnButtonClicked.
		_button = Icon.GetComponent<UIButton>();
		if (_button != null)
		{
			_button.onClick.Add(new EventDelegate(HandleOnButtonClicked));
		}
	}

	private void HandleOnButtonClicked()
	{
		if (OnButtonClicked != null)
		{
			OnButtonClicked(ElementResource);
		}
	}
}
