/*
 * Component exposing the reward grid and claim button of a location.
 */
using UnityEngine;

public class LocationReadyRewardsPanel : MonoBehaviour
{
    public UIGrid Rewards;
    public UIButton ClaimingButton;
}
