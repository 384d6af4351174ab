// Stand-in for NGUI's UIScrollView (the NGUI plug-in is a host these machines lack): moves its
// content and shifts its panel's clipping the other way, so the same part stays in view; a drag on
// it scrolls it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onStoppedMoving;

    private bool mStartSaved;
    private Vector3 mStartPosition;
    private Vector2 mStartClipOffset;
    private bool mDragging;

    public UIPanel panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    private void Awake()
    {
        SaveStart();
    }

    private void SaveStart()
    {
        if (!mStartSaved)
        {
            mStartSaved = true;
            mStartPosition = transform.localPosition;
            UIPanel p = panel;
            mStartClipOffset = p != null ? p.clipOffset : Vector2.zero;
        }
    }

    /// Back to where the content stood at the start.
    public void ResetPosition()
    {
        SaveStart();
        MoveRelative(mStartPosition - transform.localPosition);
    }

    /// Scrolls the content by delta along its axis; the clipping follows.
    public void Scroll(float delta)
    {
        if (!enabled)
        {
            return;
        }
        Vector3 relative = movement == Movement.Vertical ? new Vector3(0f, delta, 0f) : new Vector3(-delta, 0f, 0f);
        MoveRelative(relative);
        if (onStoppedMoving != null)
        {
            onStoppedMoving();
        }
    }

    // The host drags the view itself (its drag surface is not written): a drag moves the content
    // along its axis, and once the touch lets go the view has stopped moving.
    private void OnDragStart()
    {
        if (!enabled)
        {
            return;
        }
        mDragging = true;
        if (onDragStarted != null)
        {
            onDragStarted();
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (!enabled)
        {
            return;
        }
        Vector3 relative = transform.parent != null ? transform.parent.InverseTransformVector(delta) : (Vector3)delta;
        MoveRelative(movement == Movement.Vertical ? new Vector3(0f, relative.y, 0f) : movement == Movement.Horizontal ? new Vector3(relative.x, 0f, 0f) : new Vector3(relative.x, relative.y, 0f));
    }

    private void OnPress(bool pressed)
    {
        if (pressed || !mDragging)
        {
            return;
        }
        mDragging = false;
        if (onDragFinished != null)
        {
            onDragFinished();
        }
        if (onStoppedMoving != null)
        {
            onStoppedMoving();
        }
    }

    private void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
        }
    }
}
