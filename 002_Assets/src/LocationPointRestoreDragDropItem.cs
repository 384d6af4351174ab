/*
 * Drags the restore button and keeps a collider in scene space under it; both are destroyed on
 * release.
 */
using Assets.Entities;
using UnityEngine;

// ReSharper disable once InconsistentNaming

//Перегруженный класс CommonUIDragDrop для реализации тащения кнопки ремонта объекта
public class LocationPointRestoreDragDropItem : CommonUIDragDrop
{
    [HideInInspector]
    public LocationPointItem ParentItem;
    private GameObject _colliderUnderButton;

    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
        //Добавить коллайдер для вещи из вью
        GameObject newObj = Resources.Load<GameObject>("PlantCollectButtonCollider");
        _colliderUnderButton = (GameObject)Instantiate(newObj);
        // Parented to the button, but positioned by UpdatePosition, since the button moves in UI
        // camera space rather than main camera space.
        _colliderUnderButton.transform.parent = mTrans;
        UpdatePosition();
    }

    private void UpdatePosition()
    {
        // Maps the button from UI camera screen space into main camera world space, with z set to
        // 0, so the collider lies over the scene point under the button.
        Vector3 newPos = Toolbox.Instance.UserInterfacesManagerController.
            MainCamera.ScreenToWorldPoint(Toolbox.Instance.UserInterfacesManagerController.UICamera.WorldToScreenPoint(gameObject.transform.position));

        newPos.z = 0.0f;
        _colliderUnderButton.transform.position = newPos;
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        // Follows the pointer, then moves the collider to match.
        mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
        UpdatePosition();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        NGUITools.Destroy(gameObject);
        Destroy(_colliderUnderButton);
    }
}
