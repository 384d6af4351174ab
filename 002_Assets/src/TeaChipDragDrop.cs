/*
 * Moves a dragged tea chip with the pointer through the UI camera. When the chip is released under
 * a drop container, it publishes a TeaChipDroppedIntoEvent with the chip stored on its data
 * component and destroys the dragged object.
 */
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

public class TeaChipDragDrop : CommonUIDragDrop
{
    protected override void OnDragDropMove(Vector2 delta)
    {
        mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        if (mParent.GetComponent<UIDragDropContainer>() != null)
        {
            GlobalEventDispatcher.Instance.DispatchEvent(new TeaChipDroppedIntoEvent(gameObject.GetComponent<TeaChipDragDropItemData>().TeaChip));
            NGUITools.Destroy(gameObject);
        }
    }
}
