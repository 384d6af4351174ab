/*
 * Holds the inspector references for one altar grid entry: icon, button, count label and selection
 * effect.
 */
using UnityEngine;

public class AltarGridElementView : MonoBehaviour
{
    public UISprite Icon;
    public UIButton Button;
    public UILabel Count;
    public GameObject SelectedEffectObject;
}
