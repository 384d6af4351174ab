/*
 * Holds the NGUI widgets the storage dialog fills and listens to, assigned in the Unity inspector.
 */
using UnityEngine;
using Assets.Common;

public class BarnStockDialogPanel : MonoBehaviour
{
	public UISprite RightRoof;
	public UISprite LeftRoof;
	public UISlider OccupancyProgressBar;
	public UILabel OccupancyLabel;
	public UILabel Name;
	public UIGrid StorageGrid;
	public UILabel CurrentLevelMaxСapacity;
	public UILabel NextLevelMaxСapacity;
	public UIGrid LevelUpGrid;
	public UIButton UpgradeButton;
	public UIButton CloseButton;
}
