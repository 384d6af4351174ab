/*
 * Component exposing the icon and count label for one location requirement.
 */
using UnityEngine;

public class LocationRequirementView : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Count;
}
