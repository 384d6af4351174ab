/*
 * References for a collectable NVT parent. Cells is hidden in the inspector, unlike the centres
 * and the button.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotVanishingToolbarCollectableParentView : MonoBehaviour
{
    [HideInInspector]
    public List<ManufactureProducedNVTItemView> Cells;
    public List<Transform> CellsCenters;
    public UIButton Button;
}
