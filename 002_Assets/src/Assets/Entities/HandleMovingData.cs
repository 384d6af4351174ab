/*
 * Plain data pair of a time value and a Unity point, with no behaviour.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class HandleMovingData
    {
        public float Time;
        public Vector3 Point;
    }
}
