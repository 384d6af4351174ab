/*
 * Finds scene objects by name and picks the touchable object under a screen point.
 * GetGameObjectAtPosition can first reject a point that hits an NGUI collider. It then raycasts
 * from the main camera, ignoring the background layer, and maps each hit to its nearest
 * InputListener owner, preferring the lowest one on screen. If that yields nothing, it falls back
 * to a plain raycast on all layers. Every call reuses one static buffer for the parent component
 * lookups.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

namespace Assets.Common
{
    public static class ObjectFindingUtils
    {
        private static int _nguiLayerMask = 1 << LayerMask.NameToLayer("NGUI");
        private static int _bgLayerMask = LayerMask.GetMask("BackgroundCollider");
        /// <summary>
        /// Shared lookup buffer, filled afresh by each GetClosestTransformWithInputListener call
        /// rather than allocated per search.
        /// </summary>
        private static List<InputListener> _foundInputListeners = new List<InputListener>(1);

        /// <summary>
        /// Returns every active object whose name appears in names; each object is checked with a
        /// linear IndexOf, so cost grows with both counts.
        /// </summary>
        public static List<GameObject> FindAllObjectsByNames(List<string> names)
        {
            var gameObjects = GameObject.FindObjectsOfType<GameObject>();
            return new List<GameObject>(
                Array.FindAll(gameObjects, delegate(GameObject gameObject)
                {
                    return names.IndexOf(gameObject.name) != -1;
                })
            );
        }

        /// <summary>
        /// Returns null both when no active object has that name and when it lacks a T component.
        /// </summary>
        public static T FindGameObjectComponentByName<T>(string gameObjectName) where T : Component
        {
            GameObject gameObject = GameObject.Find(gameObjectName);

            if (gameObject != null)
            {
                T component = gameObject.GetComponent<T>();

                if (component != null)
                {
                    return component;
                }
            }

            return null;
        }
        
        public static Transform GetGameObjectAtPosition(Vector2 position, bool isVerifyingNGUI)
        {
            Transform transformHit = null;

            Ray ray;

            if (isVerifyingNGUI)
            {
                // Both cameras come from this controller, so without it no search is possible.
                if (Toolbox.Instance.UserInterfacesManagerController == null)
                    return null;
                
                var nguiSpacePosition = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(position);
                // Starting 10 units behind on z and pointing along +z makes the ray cross
                // colliders lying on the NGUI plane.
                ray = new Ray(nguiSpacePosition - new UnityEngine.Vector3(0, 0, 10), new UnityEngine.Vector3(0, 0, 1)); // Ray should start behind NGUI
                var nguiRaycastHit = Physics2D.Raycast(ray.origin, ray.direction, 1000, _nguiLayerMask);

                // Any NGUI collider under the point means the interface owns the touch, so no
                // scene object is reported.
                if (nguiRaycastHit&& nguiRaycastHit.collider != null)
                {
                    return null;
                }
            }

            ray = Toolbox.Instance.UserInterfacesManagerController.MainCamera.ScreenPointToRay(position);

            // The inverted mask hits every layer except BackgroundCollider.
            RaycastHit2D[] raycastHitResults = Physics2D.RaycastAll(ray.origin, ray.direction, 1000, ~_bgLayerMask);

            if (raycastHitResults != null && raycastHitResults.Length > 0)
            {
                var transformCandidate = GetClosestTransformWithInputListener(raycastHitResults[0].transform);

                if (transformCandidate != null)
                {
                    for (int i = 1; i < raycastHitResults.Length; i++)
                    {
                        var newTransformCandidate = raycastHitResults[i].transform;
                        
                        if (newTransformCandidate != null)
                        {
                            // Lower y wins, e.g. a candidate at y=2 is replaced by a hit at y=-1,
                            // then resolved to that hit's listener owner.
                            if (newTransformCandidate.position.y < transformCandidate.position.y)
                            {
                                var resolvedCandidate = GetClosestTransformWithInputListener(newTransformCandidate);
                                if (resolvedCandidate != null)
                                    transformCandidate = resolvedCandidate;
                            }
                        }
                    }
                }

                transformHit = transformCandidate;
            }


            //-- When nothing with an input listener was found above, fall back to a single Raycast on all layers.
            if (transformHit == null)
            {
                // Uses the main camera ray on all layers, so the result need not carry an
                // InputListener.
                RaycastHit2D raycastHit = Physics2D.Raycast(ray.origin, ray.direction);
                
                if (raycastHit && raycastHit.collider != null)
                {
                    transformHit = raycastHit.collider.transform;
                }
            }


            return transformHit;
        }



        /// <summary>
        /// Searches the transform itself and then its ancestors for active InputListeners and
        /// returns the first one found, or null.
        /// </summary>
        private static Transform GetClosestTransformWithInputListener(Transform transformToStartSearching)
        {
            if (transformToStartSearching == null)
                return null;

            // Clearing first ensures only this search's results are read.
            _foundInputListeners.Clear();
            transformToStartSearching.GetComponentsInParent(false, _foundInputListeners);

            if (_foundInputListeners != null && _foundInputListeners.Count > 0)
            {
                return _foundInputListeners[0].transform;
            }

            return null;
        }
    }
}
