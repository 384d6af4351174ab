/*
 * Component exposing the icon and chance sprites for one reward.
 */
using UnityEngine;

public class LocationRewardWithChanceView : MonoBehaviour
{
    public UISprite Icon;
    public UISprite Chance;
}
