/*
 * Drag handle for harvesting. On start it hides the toolbar and creates a collider prefab parented
 * to the dragged button. During the drag it moves the button to the pointer and keeps the collider
 * under it in the game scene. On release it destroys both, leaves collect mode, closes the
 * toolbar, clears the chosen recipe and raises CollectingEnded.
 */
using UnityEngine;
using Assets.Entities;

public class GrowingBedCollectDragDropItem : CommonUIDragDrop {
    private GameObject _colliderUnderButton;

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        Toolbox.Instance.UserInterfacesManager.HideToolbar();

        GameObject collider = Resources.Load<GameObject>("PlantCollectButtonCollider");
        _colliderUnderButton = GameObject.Instantiate(collider);
        _colliderUnderButton.transform.parent = mTrans;

        UpdatePosition();
    }

    void UpdatePosition()
    {
        // Converts from UI-camera world space to screen space and then to main-camera world space,
        // so the collider sits under the same screen spot in the game scene.
        Vector3 trans = Toolbox.Instance.UserInterfacesManagerController.MainCamera.ScreenToWorldPoint(Toolbox.Instance.UserInterfacesManagerController.UICamera.WorldToScreenPoint(this.gameObject.transform.position));
        trans.z = -0.5f;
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
        Toolbox.Instance.DynamicData.PrepareToCollect(false);

        Toolbox.Instance.UserInterfacesManager.CloseToolbar();
        Toolbox.Instance.UserInterfacesManagerController.CurrentRecipe = null;

        Toolbox.Instance.DynamicData.BedItems.MakeCollectingEnded();
    }
}
