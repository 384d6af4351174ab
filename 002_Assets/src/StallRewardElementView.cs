/*
 * Shows one reward tier: coins, merchant score and a main resource. It also marks the tier as
 * reached from the number of filled lines in the order.
 */
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class StallRewardElementView : MonoBehaviour
{
	[SerializeField]
	private UILabel _coins;
	[SerializeField]
	private UILabel _exps;
	[SerializeField]
	private UIGrid _expCoinsGrid;
	[SerializeField]
	private UISprite _res;
	[SerializeField]
	private UILabel _resCount;
	[SerializeField]
	private GameObject _allDone;
	[SerializeField]
	private GameObject _notAllDone;
	[SerializeField]
	private GameObject _allDoneBG;
	[SerializeField]
	private GameObject _notAllDoneBG;
	[SerializeField]
	private GameObject _knownStateParent;
	[SerializeField]
	private GameObject _unknownStateParent;

	public void SetView(int index, StallOrder order)
	{
		// Index 0 picks Reward1 and index 1 picks Reward2; any other index picks Reward3.
		List<Requirement> list = ((index == 0) ? order.Reward1 : ((index == 1) ? order.Reward2 : order.Reward3));
		// Only the first two tiers reveal their main resource; index 2 shows the unknown-state
		// parent instead.
		bool flag = index < 2;
		Requirement requirement = null;
		Requirement requirement2 = null;
		Requirement requirement3 = null;
		// Entries are sorted by genesis type, and when a kind appears more than once the last
		// entry wins. Entries without a resource type are skipped.
		foreach (Requirement item in list)
		{
			if (item.ResourceType == null)
			{
				continue;
			}
			if (item.ResourceType.GenesisType == ResourceSubtypes.MONEY_RESOURCE)
			{
				requirement = item;
			}
			else if (item.ResourceType.GenesisType == ResourceSubtypes.MERCHANT_SCORE)
			{
				requirement2 = item;
			}
			else
			{
				requirement3 = item;
			}
		}
		if (requirement3 == null)
		{
			// The missing main reward is only logged, and the method carries on.
			Debug.LogError("Cannot find mainRes reward");
		}
		_coins.transform.parent.gameObject.SetActive(requirement != null);
		_exps.transform.parent.gameObject.SetActive(requirement2 != null);
		if (requirement != null)
		{
			_coins.text = requirement.Count.ToString();
		}
		if (requirement2 != null)
		{
			_exps.text = requirement2.Count.ToString();
		}
		// The coin and score parents may have been toggled, so the grid is asked to lay itself out
		// again.
		_expCoinsGrid.repositionNow = true;
		_knownStateParent.SetActive(flag);
		_unknownStateParent.SetActive(!flag);
		if (flag)
		{
			_res.SetSprite(requirement3.GetPrefabForUIName());
			_resCount.text = requirement3.Count.ToString();
		}
		// Tier n counts as reached when more than n lines are filled. For example, 2 filled lines
		// mark tiers 0 and 1 as done but not tier 2.
		bool flag2 = order.GetNumberOfFilledLines() > index;
		_allDone.SetActive(flag2);
		_notAllDone.SetActive(!flag2);
		_allDoneBG.SetActive(flag2);
		_notAllDoneBG.SetActive(!flag2);
	}
}
