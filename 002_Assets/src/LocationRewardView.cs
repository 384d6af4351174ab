/*
 * Component exposing the icon, chance and count sprites and the count label for one reward.
 */
using UnityEngine;

public class LocationRewardView : MonoBehaviour
{
    public UISprite Icon;
    public UISprite Chance;
    public UILabel CountLabel;
    public UISprite CountLabelBackground;
}
