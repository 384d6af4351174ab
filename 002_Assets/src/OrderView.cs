/*
 * Groups scene references for one order's UI as public fields, so Unity serializes them and they
 * can be assigned in the inspector; the class holds no logic of its own.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class OrderView : MonoBehaviour
{
	[Header("States")]
	public GameObject AvailableView;
	public GameObject WaitingView;

	[Header("General parts")]
	public UIButton Button;

	[Header("Available state parts")]
	public UISprite CharacterHeadSprite;
	public GameObject IsReadyCharacterBorderObject;
	public GameObject IsReadyIconObject;
	public UILabel AmountRewardCoins;
	public UILabel AmountRewardExperience;
	public UISprite BackgroundOfAvailableView;
	
	[Header("Rejected state parts")]
	public UISprite BackgroundOfRejectedView;
}
