/*
 * Component exposing a bag object, character icon and progress slider for inspector wiring.
 */
using DG.Tweening;
using UnityEngine;

public class LocationBubleNVTView : MonoBehaviour
{ 
    public GameObject BagViewObject;
    public UITexture CharacterIcon;
    public UISlider ProgressBar;
    
}
