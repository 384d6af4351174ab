// Stand-in for NGUI's UIDragDropItem (the NGUI plug-in is a host these machines lack): a control
// that can be dragged (itself, or a clone of it) and dropped. The messages OnPress, OnDragStart,
// OnDrag and OnDragEnd drive it; on release it goes into the container under the drop surface,
// or back where it came from (a clone is destroyed). A blank object holds the drag item its art would
// when the host's touch takes it up (HostTakeUp).
using System;
using System.Reflection;
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag;
    public bool interactable = true;

    [System.NonSerialized] protected Transform mTrans;
    [System.NonSerialized] protected Transform mParent;
    [System.NonSerialized] protected UICamera.MouseOrTouch mTouch;
    [System.NonSerialized] protected bool mPressed;
    [System.NonSerialized] protected bool mDragging;
    [System.NonSerialized] protected UIDragScrollView mDragScrollView;
    [System.NonSerialized] protected Collider2D mCollider2D;

    protected virtual void Start()
    {
        // A blank item whose script takes over its clone (overrides OnClone) is one its art drags as a clone.
        if (gameObject.HostIsPlaceholder && GetType().GetMethod("OnClone", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(UIDragDropItem))
        {
            cloneOnDrag = true;
        }
        mTrans = transform;
        UIDragScrollView[] views = GetComponents<UIDragScrollView>();
        mDragScrollView = views.Length > 0 ? views[0] : null;
        TryGetComponent(out mCollider2D);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!interactable)
        {
            return;
        }
        if (isPressed)
        {
            mTouch = UICamera.currentTouch;
            mPressed = true;
        }
        else if (!mDragging)
        {
            mPressed = false;
            mTouch = null;
        }
    }

    protected virtual void OnDragStart()
    {
        if (!interactable || !enabled)
        {
            return;
        }
        if (mTouch == null)
        {
            mTouch = UICamera.currentTouch;
        }
        StartDragging();
    }

    /// Starts dragging this item, or a clone of it that takes the touch over.
    public virtual void StartDragging()
    {
        if (!interactable || mDragging)
        {
            return;
        }
        if (!cloneOnDrag)
        {
            mDragging = true;
            OnDragDropStart();
            return;
        }

        mPressed = false;
        GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
        clone.transform.localPosition = transform.localPosition;
        clone.transform.localRotation = transform.localRotation;
        clone.transform.localScale = transform.localScale;

        if (mTouch != null && mTouch.pressed == gameObject)
        {
            mTouch.current = clone;
            mTouch.pressed = clone;
            mTouch.dragged = clone;
            mTouch.last = clone;
        }

        UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
        item.mTouch = mTouch;
        item.mPressed = true;
        item.mDragging = true;
        item.Start();
        item.OnClone(gameObject);
        item.OnDragDropStart();

        if (UICamera.currentTouch == null)
        {
            UICamera.currentTouch = mTouch;
        }
        mTouch = null;
        UICamera.Notify(gameObject, "OnPress", false);
        UICamera.Notify(gameObject, "OnHover", false);
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (interactable && mDragging && enabled)
        {
            OnDragDropMove(delta);
        }
    }

    protected virtual void OnDragEnd()
    {
        if (interactable)
        {
            StopDragging(UICamera.hoveredObject);
        }
    }

    /// Ends a drag in progress as a drop on surface (null: nowhere).
    public void StopDragging(GameObject surface)
    {
        if (!mDragging)
        {
            return;
        }
        mDragging = false;
        mPressed = false;
        mTouch = null;
        OnDragDropRelease(surface);
    }

    /// The item leaves its parent for the drag root while it is dragged.
    protected virtual void OnDragDropStart()
    {
        if (mTrans == null)
        {
            mTrans = transform;
        }
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = false;
        }
        // The collider is off while dragged, so that it doesn't intercept events.
        if (mCollider2D != null)
        {
            mCollider2D.enabled = false;
        }
        mDragging = true;
        mParent = mTrans.parent;
        if (UIDragDropRoot.root != null)
        {
            mTrans.SetParent(UIDragDropRoot.root, true);
        }
    }

    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        mDragging = false;
        if (cloneOnDrag)
        {
            NGUITools.Destroy(gameObject);
            return;
        }
        UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) ?? UIDragDropContainer.HostArtAt(surface) : null;
        if (container != null)
        {
            Transform target = container.reparentTarget != null ? container.reparentTarget : container.transform;
            mTrans.SetParent(target, true);
        }
        else if (mParent != null)
        {
            mTrans.SetParent(mParent, true);
        }
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = true;
        }
        if (mCollider2D != null)
        {
            mCollider2D.enabled = true;
        }
    }

    protected virtual void OnClone(GameObject original)
    {
    }

    /// The host's touch takes up a blank object that holds no drag item: it gets the game's drag item
    /// its art holds, named after the data it carries (a script named `TeaChipDragDropItemData` for
    /// `TeaChipDragDrop`) or else after the code that names its prefab (`GrowingBedCollectDragDropItem`
    /// on the blank of `CollectHarvestToolbar`, which `GrowingBedCollectHarvestController` loads). Such
    /// a tool stays in its prefab, which is kept for its next showing while the script destroys what it
    /// drags, and a script that starts its own drag does so to clone itself: those are dragged as clones.
    /// Returns whether it got one (it starts on the next frame).
    public static bool HostTakeUp(GameObject go)
    {
        if (!go.HostIsPlaceholder || go.GetComponents<UIDragDropItem>().Length > 0)
        {
            return false;
        }
        Type art = null;
        bool clone = false;
        foreach (Type t in HostArt.Scripts(typeof(UIDragDropItem)))
        {
            foreach (MonoBehaviour data in go.GetComponents<MonoBehaviour>())
            {
                if (data.GetType().BaseType == typeof(MonoBehaviour) && HostArt.NamedAfter(data.GetType().Name, t.Name))
                {
                    art = t;
                    clone = t.GetMethod("StartDragging").DeclaringType != typeof(UIDragDropItem);
                }
            }
        }
        if (art == null)
        {
            foreach (Type t in HostArt.Scripts(typeof(UIDragDropItem)))
            {
                int kind = t.Name.IndexOf("DragDrop");
                foreach (Type code in HostArt.CodeNaming(go.HostPrefabName))
                {
                    if (kind > 0 && HostArt.NamedAfter(code.Name, t.Name.Substring(0, kind)) && (art == null || t.Name.Length > art.Name.Length))
                    {
                        art = t;
                        clone = true;
                    }
                }
            }
        }
        if (art != null)
        {
            ((UIDragDropItem)go.AddComponent(art)).cloneOnDrag = clone;
        }
        return art != null;
    }
}
