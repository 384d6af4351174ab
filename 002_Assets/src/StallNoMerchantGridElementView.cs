/*
 * Shows a slot's resource icon while no merchant is present, and hooks a tooltip on the icon's
 * parent that shows the resource name and its description.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class StallNoMerchantGridElementView : MonoBehaviour
{
	[SerializeField]
	private UISprite _res;

	public void SetView(StallSlot slot)
	{
		_res.SetSprite(slot.Toll.GetPrefabForUIName());
		// Removing before adding keeps one handler when SetView runs again on the same element.
		// DataForFilling is the object the tooltip passes back as data.
		TooltipParentObject component = _res.parent.GetComponent<TooltipParentObject>();
		component.TooltipVisibility -= HandleTooltipVisibility;
		component.TooltipVisibility += HandleTooltipVisibility;
		component.DataForFilling = slot;
	}

	private void HandleTooltipVisibility(GameObject objectToLinkWith, object data, bool isShow)
	{
		if (isShow)
		{
			// The data is the StallSlot stored in SetView. A null resource type gives a tooltip
			// with no description text.
			StallSlot obj = data as StallSlot;
			ResourceType resourceType = obj.Toll.ResourceType;
			SimpleTextTooltipController simpleTextTooltipController = new SimpleTextTooltipController(new TooltipInputTextData(obj.Toll.GetName(), true), (resourceType == null) ? null : new TooltipInputTextData(resourceType.TooltipDescription, true), Toolbox.Instance.UserInterfacesManagerController);
			simpleTextTooltipController.Instantiate();
			simpleTextTooltipController.SetParent(objectToLinkWith);
			simpleTextTooltipController.SetPositionUsingPivotScripts();
		}
		else
		{
			// Hiding closes the tooltip through the shared UI manager rather than through the
			// controller created on show.
			Toolbox.Instance.UserInterfacesManager.CloseTooltip();
		}
	}
}
