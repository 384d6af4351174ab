/*
 * Drag-and-drop handler for tea items. When cloneOnDrag is set, starting a drag copies the item,
 * moves the touch to the copy and hands it the tea type and drag callbacks. While moving, the
 * dragged object is placed at the input's push position, converted to world space through the UI
 * camera. Releasing over an object with TeaHouseDragDropContainer dispatches
 * TeaHouseDroppedIntoEvent with the item's tea type.
 */
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

public class TeaHouseDragDrop : CommonUIDragDrop
{
    public override void StartDragging()
    {
        if (!interactable)
            return;

        if (!mDragging)
        {
            if (cloneOnDrag)
            {
                // The original gives up its pressed state; the clone is marked pressed below.
                mPressed = false;

                // Instantiate the clone
                GameObject go = NGUITools.AddChild(transform.parent.gameObject, gameObject);
                go.transform.localPosition = this.transform.localPosition;
                go.transform.localRotation = this.transform.localRotation;
                go.transform.localScale = this.transform.localScale;
                UIButtonColor bc = go.GetComponent<UIButtonColor>();
                if (bc != null) bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;

                // The clone should not be the one dragged
                if (mTouch != null && mTouch.pressed == gameObject)
                {
                    mTouch.current = go;
                    mTouch.pressed = go;
                    mTouch.dragged = go;
                    mTouch.last = go;
                }

                TeaHouseDragDropItemData oldTeaHouseDragDropData = gameObject.GetComponent<TeaHouseDragDropItemData>();
                TeaHouseDragDropItemData newTeaHouseDragDropData = go.GetComponent<TeaHouseDragDropItemData>();
                // Both the original and the clone must carry the data component, otherwise this
                // throws.
                if(newTeaHouseDragDropData == null || oldTeaHouseDragDropData == null)
                {
                    throw new System.Exception("One of data scripts lost!");
                }

                // The clone takes its tea type from the original, so a drop reports the tea that
                // was picked up.
                newTeaHouseDragDropData.TeaType = oldTeaHouseDragDropData.TeaType;

                // Start the drag operation on the clone
                TeaHouseDragDrop drag = go.GetComponent<TeaHouseDragDrop>();
                drag.StartDragActions = StartDragActions;
                drag.FinishDragActions = FinishDragActions;
                drag.mTouch = mTouch;
                drag.mPressed = true;
                drag.mDragging = true;
                // Start is called directly so the clone is initialized before OnDragDropStart runs
                // in this same call.
                drag.Start();
                drag.OnClone(gameObject);
                drag.OnDragDropStart();

                if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;
                // The original drops its touch reference, leaving the clone as the only owner.
                mTouch = null;

                // Disable the button
                UICamera.Notify(gameObject, "OnPress", false);
                UICamera.Notify(gameObject, "OnHover", false);
            }
            else
            {
                mDragging = true;
                OnDragDropStart();
            }
        }
    }

    protected override void OnDragDropMove(Vector2 delta)
    {
        // The delta is ignored. The object jumps to the current push position converted to world
        // space.
        mTrans.position = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // The base release runs first. Drops on a null surface or one without the container
        // component raise no event.
        base.OnDragDropRelease(surface);

        if (surface != null)
        {
            TeaHouseDragDropContainer container = surface.GetComponent<TeaHouseDragDropContainer>();

            if (container != null)
            {
                TeaHouseDragDropItemData teaHouseDragDropData = gameObject.GetComponent<TeaHouseDragDropItemData>();
                if(teaHouseDragDropData != null)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new TeaHouseDroppedIntoEvent(teaHouseDragDropData.TeaType));
                }
                else
                {
                    throw new System.Exception("Data script lost!");
                }
            }
        }
    }
}
