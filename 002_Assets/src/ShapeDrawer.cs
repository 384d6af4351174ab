/*
 * Holds shape outline points, a visibility flag and a scale, with no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShapeDrawer : MonoBehaviour {

    public bool ShowShape;

    [HideInInspector]
    public List<Assets.Common.Vector3> Shape;

    public float Scale = 3.2f;
}
