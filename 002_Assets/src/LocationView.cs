/*
 * Component listing the pivot transforms for a location's points.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationView : MonoBehaviour
{
    public List<Transform> LocationPointPivots;
}
