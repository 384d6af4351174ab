/*
 * Fills the order clarification popup from an order cell: the character icon, the ready border,
 * and the coin and experience rewards. It then adds one row per requirement, cloned from the
 * OrderTreeClarificationItem resource into the grid. Clear destroys those rows; Fill only appends,
 * so rows from an earlier fill stay until Clear runs.
 */
using System.Collections.Generic;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
	public class OrdersDialogClarificationPopupView : MonoBehaviour
	{
		public UILocalize TitleLabel;

		public UIGrid Grid;

		public UIButton CloseButton;

		public UILabel CoinsCountLabel;

		public UILabel ExpirienceCountLabel;

		public UISprite CharacterIcon;

		public UISprite IsReadyCharacterBorder;

		public void Fill(OrderCellItem cell)
		{
			GameObject original = Resources.Load<GameObject>("OrderTreeClarificationItem");
			if (cell.Order != null)
			{
				CharacterIcon.SetSprite(cell.Order.Owner.PrefabForUIName);
				IsReadyCharacterBorder.gameObject.SetActive(cell.Order.CanBeCompleted());
				Requirement coinsRewardPart = cell.Order.CoinsRewardPart;
				CoinsCountLabel.text = coinsRewardPart.Count.ToString();
				Requirement expirienceRewardPart = cell.Order.ExpirienceRewardPart;
				ExpirienceCountLabel.text = expirienceRewardPart.Count.ToString();
				for (int i = 0; i < cell.Order.TollToComplete.Count; i++)
				{
					Requirement requirement = cell.Order.TollToComplete[i];
					GameObject itemObject = NGUITools.AddChild(Grid.gameObject, original);
					OrderTreeClarificationGridView itemView = itemObject.GetComponent<OrderTreeClarificationGridView>();
					if (itemView != null)
					{
						bool isOwned = MonoSingleton<Toolbox>.Instance.RequirementsManager.Has(requirement);
						bool isResource = requirement.Type == RequirementType.RESOURCE;
						int ownedCount = MonoSingleton<Toolbox>.Instance.RequirementsManager.CalculateOwnedCount(requirement, true);
						itemView.TitleLabel.SetKey(requirement.GetName());
						string tooltip = ((!isResource) ? string.Empty : requirement.ResourceType.TooltipDescription);
						// An owned requirement shows the completed text; an unowned resource shows
						// its tooltip, and any other unowned type gets an empty key.
						itemView.DescriptionLabel.SetKey((!isOwned) ? tooltip : "Quest_Task_Completed");
						itemView.ItemIcon.SetSprite(requirement.GetPrefabForUIName());
						// Shows progress as owned over required, such as 3/10 when three of ten
						// are owned.
						itemView.RequirementCountLabel.text = ownedCount + "/" + requirement.Count;
						if (isResource)
						{
							Assets.Arch.Mvc.Type placeType = requirement.ResourceType.FindPlaceToProduceThis();
							itemView.PlaceIcon.SetSprite((placeType == null) ? null : placeType.PrefabForUIName);
							if (!isOwned)
							{
								itemView.GoAheadButton.onClick.Add(new EventDelegate(delegate
								{
								}));
							}
						}
						// Owned rows show the ready background and tick and hide the go-ahead
						// button; unowned rows do the reverse.
						itemView.ReadyBackgroundSprite.enabled = isOwned;
						itemView.ReadyOkIconObject.SetActive(isOwned);
						itemView.GoAheadButton.gameObject.SetActive(!isOwned);
					}
				}
				// Asks the grid to lay out the newly added rows.
				Grid.repositionNow = true;
			}
			else
			{
				SystemInformationController.Debug("No order found for clarification popup!", false);
			}
		}

		public void Clear()
		{
			// Destroys the grid's children one by one from the list returned by GetChildren.
			List<GameObject> children = Grid.gameObject.GetChildren();
			while (children.Count > 0)
			{
				NGUITools.Destroy(children[0]);
				children.RemoveAt(0);
			}
		}
	}
}
