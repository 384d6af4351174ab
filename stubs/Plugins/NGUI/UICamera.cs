// Stand-in for NGUI's UICamera (the NGUI plug-in is a host these machines lack): the touch in
// progress and the messages NGUI controls get. The host has no event camera: it clicks a control
// by sending it "OnClick", and drags one onto another with HostDragStart, HostDrag and HostDrop.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// A touch: the objects it pressed, is over, drags and last touched.
    public class MouseOrTouch
    {
        public Vector2 delta;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
    }

    public static MouseOrTouch currentTouch;

    /// The object under the touch; where a drag ends, the surface it is dropped on.
    public static GameObject hoveredObject;

    static GameObject mHostPressed;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// The touch presses on from and starts dragging it; returns what is dragged (from, or its clone).
    public static GameObject HostDragStart(GameObject from)
    {
        mHostPressed = from;
        var touch = new MouseOrTouch();
        touch.pressed = from;
        touch.current = from;
        touch.dragged = from;
        touch.last = from;
        currentTouch = touch;
        Notify(from, "OnPress", true);
        Notify(from, "OnDragStart", null);
        return currentTouch != null && currentTouch.dragged != null ? currentTouch.dragged : from;
    }

    /// The dragged object moves by delta.
    public static void HostDrag(Vector2 delta)
    {
        if (currentTouch == null)
        {
            return;
        }
        currentTouch.delta = delta;
        Notify(currentTouch.dragged, "OnDrag", delta);
    }

    /// The touch is released over to: the drag ends there.
    public static void HostDrop(GameObject to)
    {
        if (currentTouch == null)
        {
            return;
        }
        hoveredObject = to;
        currentTouch.current = to;
        Notify(currentTouch.dragged, "OnDragEnd", null);
        Notify(to, "OnDrop", currentTouch.dragged);
        Notify(mHostPressed, "OnPress", false);
        hoveredObject = null;
        currentTouch = null;
    }
}
