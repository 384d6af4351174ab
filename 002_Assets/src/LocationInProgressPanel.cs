/*
 * Component grouping the reward grid, boost buttons, cost and timer labels, and the free boost
 * label of an in-progress location.
 */
using UnityEngine;

public class LocationInProgressPanel : MonoBehaviour
{
    [Header("Common")]
    public UIGrid Rewards;

    [Header("Buttons")]
    public UIButton BoostButton;
    public UIButton AcceptBoostButton;

    [Header("BoostWithCost")]
    public UILabel BoostCost;
    public UILabel Timer;

    [Header("BoostForFree")]
    public UILocalize BoostForFreeLabel;
}
