/*
 * Component exposing an icon sprite and a count label.
 */
using UnityEngine;

public class RestoreLocationPointView : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Count;
}
