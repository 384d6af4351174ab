// Stand-in for NGUI's UIRect (the NGUI plug-in is a host these machines lack): the base of
// widgets and panels, with its alpha and the anchors that tie its edges to another object.
using System;
using UnityEngine;

[HostPlaceholderAs(typeof(UIWidget))]
public abstract class UIRect : MonoBehaviour
{
    /// An edge's tie to a target: a point of the target (relative 0..1) plus pixels (absolute).
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    /// The nearest rectangle above this one in the tree.
    public UIRect parent
    {
        get { return transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent) : null; }
    }

    /// The anchors keep their targets; a stand-in has no layout pass to redo.
    public void ResetAnchors()
    {
    }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, 0f, left);
        rightAnchor.Set(t, 1f, right);
        bottomAnchor.Set(t, 0f, bottom);
        topAnchor.Set(t, 1f, top);
    }

    public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset,
        float right, int rightOffset, float top, int topOffset)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, left, leftOffset);
        rightAnchor.Set(t, right, rightOffset);
        bottomAnchor.Set(t, bottom, bottomOffset);
        topAnchor.Set(t, top, topOffset);
    }

    public void Update()
    {
    }
}
