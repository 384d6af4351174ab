/*
 * Craft icon drag behaviour built on CommonUIDragDrop. With cloneOnDrag set, a copy takes over the
 * touch and the drag while the original stays in place. The dragged object follows the pointer. A
 * release over a CraftDragDropContainer dispatches CraftDroppedIntoEvent with the craft type id
 * and the container's character.
 */
using System;
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;
using Object = UnityEngine.Object;

public class CraftDragDrop : CommonUIDragDrop
{
    public override void StartDragging()
    {
        // Non-interactable items and drags already in progress are ignored.
        if (!interactable)
        {
            return;
        }        
        if (!mDragging)
        {           
            if (cloneOnDrag)
            {
                mPressed = false;

                var go = NGUITools.AddChild(transform.parent.gameObject, gameObject);

                // Copy transform and position 
                go.transform.localPosition  = transform.localPosition;
                go.transform.localRotation  = transform.localRotation;
                go.transform.localScale     = transform.localScale;

                UIButtonColor bc = go.GetComponent<UIButtonColor>();

                if (bc != null)
                {
                    bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
                }

                // Redirecting the touch makes NGUI route the rest of this gesture to the clone
                // instead of the original.
                if (mTouch != null && mTouch.pressed == gameObject)
                {
                    mTouch.current = go;
                    mTouch.pressed = go;
                    mTouch.dragged = go;
                    mTouch.last = go;
                }

                //Clone craft type id
                CraftDragDropData dropData = gameObject.GetComponent<CraftDragDropData>();
                CraftDragDropData cloneData = go.GetComponent<CraftDragDropData>();

                // Both objects need CraftDragDropData, or the drop could not report a craft type;
                // if either is missing, an exception is thrown.
                if (cloneData == null || dropData == null)
                {
                    throw new Exception("One of data scripts lost!");
                }

                cloneData.CraftTypeId = dropData.CraftTypeId;

                // Button not suppose to clone itself 
                CraftDragDrop p = go.GetComponent<CraftDragDrop>();
                p.StartDragActions = StartDragActions;
                p.FinishDragActions = FinishDragActions;
                p.mTouch = mTouch;
                // The clone starts already pressed and dragging, with the same action lists, and
                // its Start is called by hand before OnDragDropStart.
                p.mPressed = true;
                p.mDragging = true;
                p.Start();
                p.OnClone(gameObject);
                p.OnDragDropStart();

                if (UICamera.currentTouch == null)
                {
                    UICamera.currentTouch = mTouch;
                }

                // The original gives up its touch and receives OnPress and OnHover false, so it
                // ends its pressed and hover state.
                mTouch = null;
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
        // Ignores delta: the position is set absolutely from the current push position, converted
        // from screen to world space through the UI camera.
        mTrans.position = ((Toolbox)Toolbox.Instance).UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        // GetComponentInChildren also checks the surface itself; a null surface, or one without a
        // container, sends no event.
        CraftDragDropContainer craftDragDropContainer = surface == null ? null : surface.GetComponentInChildren<CraftDragDropContainer>();

        if (craftDragDropContainer != null)
        {
            GlobalEventDispatcher.Instance.DispatchEvent(new CraftDroppedIntoEvent(gameObject.GetComponent<CraftDragDropData>().CraftTypeId, craftDragDropContainer.Character));
        }
    }
}
