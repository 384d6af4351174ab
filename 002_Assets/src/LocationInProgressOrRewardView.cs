/*
 * Component exposing a title, character grid and close button for a location panel.
 */
using UnityEngine;

public class LocationInProgressOrRewardView : MonoBehaviour
{
    public UILocalize Title;
    public UIGrid CharactersGrid;
    public UIButton CloseButton;
}
