/*
 * Drag handle for planting. On start it stores the button's recipe as CurrentRecipe, which
 * BedItem.Plant reads when the collider lands on a bed. It then hides the toolbar and creates a
 * collider that follows the dragged button in game-scene space. On release it destroys both, turns
 * planting mode off on every bed, closes the toolbar, clears the recipe and raises PlantingEnded.
 */
using UnityEngine;
using Assets.Entities;

public class GrowingBedPlantDragDropItem : CommonUIDragDrop {
    private GameObject _colliderUnderButton;

	protected override void OnDragDropStart()
    {
        // Set before the base start runs, so the recipe is already chosen when dragging begins.
        Toolbox.Instance.UserInterfacesManagerController.CurrentRecipe = gameObject.GetComponent<GrowingBedPlantingItemScript>().RecipeForPlant;
        Toolbox.Instance.UserInterfacesManager.PrepareToolbarPartsToDrag();
        base.OnDragDropStart();

        Toolbox.Instance.UserInterfacesManager.HideToolbar();

        GameObject collider = Resources.Load<GameObject>("PlantCollectButtonCollider");
        _colliderUnderButton = GameObject.Instantiate(collider);
        _colliderUnderButton.transform.parent = mTrans;
        mDragScrollView = null;

        UpdatePosition();
    }

    void UpdatePosition()
    {
        // Same conversion as in the collect handle, but the collider is placed at z 0.
        Vector3 trans = Toolbox.Instance.UserInterfacesManagerController.MainCamera.ScreenToWorldPoint(Toolbox.Instance.UserInterfacesManagerController.UICamera.WorldToScreenPoint(this.gameObject.transform.position));
        trans.z = 0f;
        _colliderUnderButton.transform.position = trans;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
            
        UpdatePosition();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        NGUITools.Destroy(gameObject);
        GameObject.Destroy(_colliderUnderButton);

        // Beds leave planting mode before CurrentRecipe is cleared below.
        Toolbox.Instance.DynamicData.BedItems.PrepareGrowingBedsToPlanting(false);

        Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
        
        Toolbox.Instance.UserInterfacesManagerController.CurrentRecipe = null;

        Toolbox.Instance.DynamicData.BedItems.MakePlantingEnded();
    }

   
}
