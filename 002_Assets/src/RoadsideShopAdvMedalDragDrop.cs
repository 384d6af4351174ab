/*
 * Lets an advertising medal be dragged across the UI and reports the cell it is dropped on. Both
 * notifications are static events, so their subscribers hear about every medal instance. The medal
 * follows the input position through the UI camera. On release, the code climbs from the hit
 * object up to its RoadsideShopCellView and then down to that view's drop container.
 */
using System;
using Assets.Entities;
using UnityEngine;

public class RoadsideShopAdvMedalDragDrop : CommonUIDragDrop
{
    public static event Action OnRoadsideMedalDragStarted;
    public static event Action<RoadsideShopAdvMedalDragDrop, RoadsideShopCellDropContainer> OnRoadsideMedalDragDropped;

    public override void StartDragging()
    {
        // A medal that isn't interactable ignores the start of a drag entirely.
        if (!interactable) return;

        // OnDragDropStart runs only when dragging actually begins, but the static event fires on
        // every call that gets this far.
        if (!mDragging)
        {
            mDragging = true;
            OnDragDropStart();
        }

        if (OnRoadsideMedalDragStarted != null)
        {
            OnRoadsideMedalDragStarted();
        }
    }
    protected override void OnDragDropMove(Vector2 delta)
    {
        // The delta is ignored. The medal is placed at the current push position, converted from
        // screen to world space by the UI camera.
        mTrans.position = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);

        // Dropping outside any cell gives a null view and so a null container, and the event still
        // fires with that null.
        RoadsideShopCellView roadsideShopCell = surface == null
                                                    ? null
                                                    : surface.GetComponentInParent<RoadsideShopCellView>();
        
        RoadsideShopCellDropContainer roadsideShopDropContainer = roadsideShopCell == null
                                                                      ? null
                                                                      : roadsideShopCell.GetComponentInChildren
                                                                            <RoadsideShopCellDropContainer>();
        
        if (OnRoadsideMedalDragDropped != null)
        {
            OnRoadsideMedalDragDropped(this, roadsideShopDropContainer);
        }
    }
}
