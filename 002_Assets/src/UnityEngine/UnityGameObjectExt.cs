/*
 * GameObject helpers for listing direct children and lifting one object's renderers above
 * another's in sorting order.
 */
using Assets.Common;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    public static class UnityGameObjectExt
    {
        public static List<GameObject> GetChildren(this GameObject gameObject)
        {
            var children = new List<GameObject>();
            // This call includes inactive objects and the object itself. The parent check keeps
            // only direct children and drops the root.
            var all = gameObject.GetComponentsInChildren<Transform>(true);
            for (var i=0; i< all.Length; i++)
            {
                if (all[i].transform.parent == gameObject.transform)
                {
                    children.Add(all[i].gameObject);
                }
            }
            return children;
        }

        public static void PlaceAbove(this GameObject objectToPlace, GameObject objectThatWillBeBehind, int offset = 1)
        {
            var behindObjectChildren = objectThatWillBeBehind.GetComponentsInChildren<Renderer>(true);
            var maxSortingOrder = int.MinValue;
            for (int i=0; i< behindObjectChildren.Length; i++)
            {
                if (maxSortingOrder < behindObjectChildren[i].sortingOrder)
                {
                    maxSortingOrder = behindObjectChildren[i].sortingOrder;
                }
            }
            var sortingLayersForReplace = objectToPlace.GetComponentsInChildren<Renderer>(true);
            foreach (var sortingLayerRenderer in sortingLayersForReplace)
            {
                // Shifts every renderer by the behind object's highest order plus offset, which
                // keeps their relative order. Example: highest 5, a renderer at 2 and offset 1
                // gives 8. Calling again shifts it further.
                sortingLayerRenderer.sortingOrder = maxSortingOrder + sortingLayerRenderer.sortingOrder + offset;
            }
        }
    }
}
