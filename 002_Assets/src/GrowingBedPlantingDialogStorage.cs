/*
 * Holds a reference to the UIGrid used by the planting dialog.
 */
using UnityEngine;
using Assets.Entities;

public class GrowingBedPlantingDialogStorage : MonoBehaviour {

    public UIGrid PlantingGrid;
}
