/*
 * Icon views for light temple puzzle rewards. The special variant adds a resource background
 * sprite and maps a reward requirement to that background's sprite name.
 */
using Assets.Entities;
using UnityEngine;
using UnityEngine.UI;

public class LightTemplePuzzleRewardIconView : MonoBehaviour
{
	public UISprite Sprite;
	public UILabel AmountLabel;
}

public class LightTemplePuzzleSpecialRewardIconView : LightTemplePuzzleRewardIconView
{
	private static string _experienceSpriteBG = "Goblet";
	private static string _coinSpriteBG = "Coins_1";
	private static string _crystallSpriteBG = "Crystal_1";

	public UISprite ResourceBackgroundSprite;

	public static string GetBGSpriteName(Requirement reward)
	{
		// Only CUSTOMIZE_SET_ELEMENT rewards with element 1000, 1001 or 1002 return a sprite name.
		// Any other type or element returns null.
		if (reward.Type == RequirementType.CUSTOMIZE_SET_ELEMENT)
		{
			if (reward.Element == 1000)
				return _coinSpriteBG;
			if (reward.Element == 1001)
				return _crystallSpriteBG;
			if (reward.Element == 1002)
				return _experienceSpriteBG;
		}

		return null;
	}
}
