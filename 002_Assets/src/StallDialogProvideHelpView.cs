/*
 * Popup shown for one stall slot when helping a friend. It shows the required resource, how much
 * the viewer owns against the needed count, and the coins and merchant score the helper earns. The
 * help button reports the stored slot through OnProvideHelpButtonClicked, and the background
 * button only hides the popup.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class StallDialogProvideHelpView : MonoBehaviour
{
	[SerializeField]
	private UIButton _load;
	[SerializeField]
	private UISprite _res;
	[SerializeField]
	private UILabel _amount;
	[SerializeField]
	private UILocalize _title;
	[SerializeField]
	private UIButton _closeBG;
	[SerializeField]
	private UILabel _coinAmount;
	[SerializeField]
	private UILabel _balloonAmount;
	private StallSlot _slot;

	public event Action<StallSlot> OnProvideHelpButtonClicked;

	private void Awake()
	{
		_load.onClick.Clear();
		_load.onClick.Add(new EventDelegate(HandleOnProvideHelpButtonClicked));
		_closeBG.onClick.Clear();
		_closeBG.onClick.Add(new EventDelegate(HandleOnCloseButtonClicked));
	}

	public void SetView(StallSlot slot)
	{
		_slot = slot;
		_res.SetSprite(slot.Toll.GetPrefabForUIName());
		int count = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(slot.Toll, true);
		// Shows owned over required, for example "4/10" when 4 are owned and 10 are needed.
		_amount.text = count + "/" + slot.Toll.Count;
		_title.SetKey(slot.Toll.GetName());
		// When the slot returns no helper rewards, both reward labels keep whatever text they
		// already had.
		List<Requirement> rewardsForFriendHelper = slot.GetRewardsForFriendHelper();
		if (rewardsForFriendHelper != null)
		{
			int num = 0;
			int num2 = 0;
			ResourceTypes resourceTypes = Toolbox.Instance.AdminData.ResourceTypes;
			// Rewards are summed by genesis type, so several coin entries add up and entries of
			// other types are ignored. For example, coins 5 and 3 with score 2 show "8" and "2".
			foreach (Requirement item in rewardsForFriendHelper)
			{
				if (item.ResourceType.GenesisType == resourceTypes.CoinsType.GenesisType)
				{
					num += item.Count;
				}
				else if (item.ResourceType.GenesisType == resourceTypes.MerchantScoreType.GenesisType)
				{
					num2 += item.Count;
				}
			}
			_coinAmount.text = num.ToString();
			_balloonAmount.text = num2.ToString();
		}
	}

	private void HandleOnProvideHelpButtonClicked()
	{
		if (this.OnProvideHelpButtonClicked != null)
		{
			this.OnProvideHelpButtonClicked(_slot);
		}
	}

	private void HandleOnCloseButtonClicked()
	{
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only the help button is blocked, so the background can still close the popup.
	/// </summary>
	public void Block(bool shouldBeBlocked)
	{
		_load.EnableButton(!shouldBeBlocked, true);
	}
}
