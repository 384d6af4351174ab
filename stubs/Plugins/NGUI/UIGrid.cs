// Stand-in for NGUI's UIGrid (the NGUI plug-in is a host these machines lack): lays its
// children out in rows of maxPerLine cells (0: one row), cellWidth by cellHeight apart, when
// it starts and in the frame after repositionNow was set.
using System.Collections.Generic;
using UnityEngine;

[HostPlaceholderInPage]
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
        Custom,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;

    private bool mReposition;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                // This stub only sets the flag, so a disabled grid waits until it is enabled
                // again; NGUI's UIGrid also enables the component, so the layout runs in the next
                // frame.
                mReposition = true;
            }
        }
    }

    /// The children in layout order (inactive ones left out when hideInactive is set).
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            // Names are compared ordinally here, unlike NGUI's UIGrid, which uses the
            // culture-aware string.Compare: "B" (code 66) sorts before "a" (code 97) here but
            // after it in NGUI.
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        else if (sorting == Sorting.Horizontal)
        {
            list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        }
        else if (sorting == Sorting.Vertical)
        {
            list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        int maxX = 0;
        int maxY = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Vector3 pos = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, 0f - cellHeight * y, t.localPosition.z)
                : new Vector3(cellWidth * y, 0f - cellHeight * x, t.localPosition.z);
            t.localPosition = pos;
            maxX = Mathf.Max(maxX, x);
            maxY = Mathf.Max(maxY, y);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }

        if (pivot != UIWidget.Pivot.TopLeft && list.Count > 0)
        {
            // Shift the block so that the pivot point of the cells' span stands at the origin.
            float spanX = arrangement == Arrangement.Horizontal ? maxX * cellWidth : maxY * cellWidth;
            float spanY = arrangement == Arrangement.Horizontal ? maxY * cellHeight : maxX * cellHeight;
            Vector2 po = PivotOffset(pivot);
            var shift = new Vector3(-po.x * spanX, (1f - po.y) * spanY, 0f);
            for (int i = 0; i < list.Count; ++i)
            {
                list[i].localPosition += shift;
            }
        }
    }

    private static Vector2 PivotOffset(UIWidget.Pivot p)
    {
        float x = p == UIWidget.Pivot.Left || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.BottomLeft ? 0f
            : (p == UIWidget.Pivot.Right || p == UIWidget.Pivot.TopRight || p == UIWidget.Pivot.BottomRight ? 1f : 0.5f);
        float y = p == UIWidget.Pivot.Bottom || p == UIWidget.Pivot.BottomLeft || p == UIWidget.Pivot.BottomRight ? 0f
            : (p == UIWidget.Pivot.Top || p == UIWidget.Pivot.TopLeft || p == UIWidget.Pivot.TopRight ? 1f : 0.5f);
        return new Vector2(x, y);
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }
}
