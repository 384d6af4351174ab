/*
 * Holds the icon sprite and count label of a dropped requirement.
 */
using UnityEngine;

public class RequirementDropView : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Count;
}
