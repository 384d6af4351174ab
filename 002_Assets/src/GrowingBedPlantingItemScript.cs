/*
 * Data for one planting button: icon, count label, lock and count containers, and the recipe that
 * GrowingBedPlantDragDropItem reads when a drag starts.
 */
using Assets.Entities;
using UnityEngine;

public class GrowingBedPlantingItemScript : MonoBehaviour {
    public UISprite IconObject;
    public UILabel CountObject;
    public PlanterableType RecipeForPlant;

    public GameObject LockSprite;
    public GameObject CountParent;
}
