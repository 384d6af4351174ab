/*
 * Triangulate orders the vertex indices counter-clockwise using the signed area. It then walks
 * around the ring of remaining indices, cutting off each convex corner that contains no other
 * remaining point, until only two are left. A guard counts the steps without a cut and ends the
 * walk when it runs out, so a polygon that cannot be cut fully returns the triangles found so far.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cuts a simple polygon into triangles by clipping its ears; the result indexes the points
/// three by three, in the points' winding order.
/// </summary>
public static class Triangulator
{
    public static int[] Triangulate(Vector2[] points)
    {
        var triangles = new List<int>();
        var count = points.Length;
        // Fewer than three points give an empty array.
        if (count < 3)
        {
            return triangles.ToArray();
        }

        var remaining = new List<int>(count);
        // A positive shoelace area means counter-clockwise input; for example, the square
        // (0,0),(1,0),(1,1),(0,1) gives +1. Otherwise the indices are taken backwards, so ears are
        // always tested counter-clockwise.
        var isCounterClockwise = Area(points) > 0f;
        for (int i = 0; i < count; i++)
        {
            remaining.Add(isCounterClockwise ? i : count - 1 - i);
        }

        // Two full laps without a cut end the loop, and the count restarts after each cut for the
        // smaller ring.
        var guard = 2 * count;
        var current = remaining.Count - 1;
        while (remaining.Count > 2 && guard-- > 0)
        {
            // previous is the last pass's current, taken modulo the ring's size because a removal
            // may have shortened the ring.
            var previous = current % remaining.Count;
            current = (previous + 1) % remaining.Count;
            var next = (current + 1) % remaining.Count;

            if (IsEar(points, remaining, previous, current, next))
            {
                triangles.Add(remaining[previous]);
                triangles.Add(remaining[current]);
                triangles.Add(remaining[next]);
                remaining.RemoveAt(current);
                guard = 2 * remaining.Count;
            }
        }

        // Reversing the whole list also reverses each triple, since its length is a multiple of
        // three, so clockwise input gets clockwise triangles back.
        if (!isCounterClockwise)
        {
            triangles.Reverse();
        }
        return triangles.ToArray();
    }

    private static float Area(Vector2[] points)
    {
        var area = 0f;
        for (int p = points.Length - 1, q = 0; q < points.Length; p = q++)
        {
            area += points[p].x * points[q].y - points[q].x * points[p].y;
        }
        return area * 0.5f;
    }

    private static bool IsEar(Vector2[] points, List<int> remaining, int previous, int current, int next)
    {
        var a = points[remaining[previous]];
        var b = points[remaining[current]];
        var c = points[remaining[next]];

        // A cross product at or below Epsilon marks a reflex or straight corner, which cannot be
        // an ear.
        if ((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x) <= Mathf.Epsilon)
        {
            return false;
        }

        for (int i = 0; i < remaining.Count; i++)
        {
            // The corner's own three points are skipped.
            if (i == previous || i == current || i == next)
            {
                continue;
            }
            if (IsInsideTriangle(a, b, c, points[remaining[i]]))
            {
                return false;
            }
        }
        return true;
    }

    private static bool IsInsideTriangle(Vector2 a, Vector2 b, Vector2 c, Vector2 p)
    {
        var ab = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
        var bc = (c.x - b.x) * (p.y - b.y) - (c.y - b.y) * (p.x - b.x);
        var ca = (a.x - c.x) * (p.y - c.y) - (a.y - c.y) * (p.x - c.x);
        // All three edge tests being non-negative means p lies inside the counter-clockwise
        // triangle or on its edge; a point on an edge also blocks the ear.
        return ab >= 0f && bc >= 0f && ca >= 0f;
    }
}
