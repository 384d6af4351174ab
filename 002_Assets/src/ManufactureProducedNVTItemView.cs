/*
 * Holds the animator and icon sprite of one produced-item marker cell.
 */
using UnityEngine;

public class ManufactureProducedNVTItemView : MonoBehaviour
{
    public Animator CellAnimator;
    public UISprite ProduceItemIcon;
}
