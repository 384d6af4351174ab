/*
 * Drags an item from the level toward the Collection button while a collider, spawned from the
 * PlantCollectButtonCollider prefab, follows it in main-camera world space. Drag start enables the
 * item's box collider, hides the toolbar and spawns the collider. Each move snaps the item to the
 * input position and realigns the collider. Release destroys both and clears the collect state and
 * the current recipe.
 */
using UnityEngine;
using Assets.Entities;

/// <summary>
/// Этот класс используется для плавного переноса предмета с уровня на кнопку Коллекции
/// </summary>

public class TreeBushCollectDragDropItem : CommonUIDragDrop
{
    private GameObject _colliderUnderButton;

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();

        gameObject.GetComponent<BoxCollider2D>().enabled = true;

        MonoSingleton<Toolbox>.Instance.UserInterfacesManager.HideToolbar();

        GameObject colliderUnderButton = Resources.Load<GameObject>("PlantCollectButtonCollider");

        _colliderUnderButton = Instantiate(colliderUnderButton);
        _colliderUnderButton.transform.parent = mTrans;

        // Must come after the Instantiate call, because UpdatePosition dereferences
        // _colliderUnderButton.
        UpdatePosition();
    }

    private void UpdatePosition()
    {
        // Maps the item's UI-camera position to screen pixels, then into main-camera world space,
        // so the collider sits where the item appears on screen.
        Vector3 pos = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.MainCamera.ScreenToWorldPoint(
            MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera.WorldToScreenPoint(gameObject.transform.position));

        pos.z = 0;

        _colliderUnderButton.transform.position = pos;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {  
        mTrans.position = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());

        UpdatePosition();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);        

        NGUITools.Destroy(gameObject);       
        Destroy(_colliderUnderButton);

        MonoSingleton<Toolbox>.Instance.DynamicData.PrepareToCollect(false);
        MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.CurrentRecipe = null;
    }
}
