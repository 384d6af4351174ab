/*
 * References for the silo bar, found and filled by SiloPanelController.
 */
using UnityEngine;

public class MainPanelBarnStockPanel : MonoBehaviour
{
	public UISlider ProgressBar;
	public UILabel ValueLabel;
	public UIButton BarnStockPanelButton;
}
