/*
 * Places a structure on the map grid and keeps its visual object in step with that placement.
 * Shape reads the item's footprint and swaps X and Y when IsRotated is set. OccupyPlace and
 * DeoccupyPlace hand that shape and the item's position to the scene controller, so both calls
 * must see the same rotation and position to touch the same cells. The zones returned by occupying
 * feed PlacedOnAwaliableZones. The GameObject exists only after InstantiateController, and ghosts
 * and blocking tint child renderers without changing the placement.
 */
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Container class of placement base properties inherited by a number of end components
    /// </summary>
    public class PlaceableController : Controller
    {
        protected bool CanBePlacedNearOrderTree;
        /// <summary>
        /// The single looping ghost tween this controller tracks; a new ghost with sprites kills it
        /// first.
        /// </summary>
        private Sequence _ghostAnimation;
        /// <summary>
        /// Zones returned by the last OccupyPlace; the list is empty after construction and after
        /// Destroy.
        /// </summary>
        public List<ZoneItem> OccupedZones;
        public bool IsPlaceableControllerBlocked { get; protected set; }
        public bool IsRotated;

        public PlaceableController(Item item, Controller parent) : base(item, parent)
        {
            OccupedZones = new List<ZoneItem>();
            // Any GameObject left over from base construction is destroyed, so the visible object
            // appears only once InstantiateController runs.
            if (GameObject != null)
            {
                Object.Destroy(GameObject);
            }
        }

        public List<Vector3> Shape
        {
            get
            {
                // Footprint offsets come from the item's type; rotation transposes them, so an
                // offset (1,0,0) becomes (0,1,0), and a new list is built on every rotated read.
                var type = Item.GetTypeOfItem(Item);
                var result = type.TryGetShape();
                if (IsRotated)
                {
                    return Vector3.Transpanent(result);
                }
                return result;
            }
        }

        /// <summary>
        /// Occupy map place with this structure
        /// </summary>
        public void OccupyPlace()
        {
            if (GameObject != null)
            {
                var position = Item.TryGetPosition();
                // The result replaces the previous zone list rather than adding to it; with no
                // GameObject nothing is occupied and the old list stays.
                OccupedZones = Toolbox.Instance.SceneController.OccupyCellsAtPosition(Shape, position, GameObject,
                    CanBePlacedNearOrderTree);
            }
        }

        public void DeoccupyPlace()
        {
            if (GameObject != null)
            {
                var position = Item.TryGetPosition();
                // Cells are computed from the current Shape and position, so they match the cells
                // taken only if rotation and position are unchanged since OccupyPlace.
                Toolbox.Instance.SceneController.DeoccupyCellsAtPosition(Shape, position, CanBePlacedNearOrderTree);
            }
        }

        public override void InstantiateController()
        {
            GameObject = Object.Instantiate(Prefab);
            GameObject.transform.parent = Parent.GameObject.transform;
            // Reloads IsRotated from the item before the first orientation is applied.
            SetRotation(true);
        }

        public virtual void Interact(InputEvent e)
        {
        }

        public virtual void Bump(InputEvent e)
        {
        }

        /// <summary>
        /// making visible rotation change ro users eyes
        /// </summary>
        public virtual void SetRotation(bool reset = false)
        {
            if (reset)
            {
                // With reset, the item's stored "Rotated" value overrides the in-memory IsRotated.
                var rotated = Item.GetProperty<bool>("Rotated", true);
                IsRotated = rotated;
            }

            // Rotation is shown as a 180-degree turn about Y, and the X and Z angles are kept.
            if (GameObject != null)
                GameObject.transform.eulerAngles = new UnityEngine.Vector3(GameObject.transform.eulerAngles.x,
                    IsRotated ? 180 : 0, GameObject.transform.eulerAngles.z);
        }

        public bool PlacedOnAwaliableZones
        {
            get
            {
                // Every zone must be opened: an empty list yields true, a null list yields false,
                // and one closed zone makes the result false.
                if (OccupedZones != null)
                {
                    var result = true;
                    for (var i = 0; i < OccupedZones.Count; i++)
                        result &= OccupedZones[i].IsOpened;

                    return result;
                }
                return false;
            }
        }

        public override void Destroy(Item item = null)
        {
            if (OccupedZones != null)
            {
                OccupedZones.Clear();
            }
            // Events are unlinked before the object is destroyed and before the base teardown
            // runs.
            UnLinkEvents();
            if (_ghostAnimation != null)
            {
                _ghostAnimation.Kill();
                _ghostAnimation = null;
            }
            if (GameObject != null)
            {
                Object.Destroy(GameObject);
            }
            base.Destroy(item);
        }

        public GameObject MakeGhost(UnityEngine.Vector3 position)
        {
            var ghost = Object.Instantiate(Prefab);
            ghost.transform.position = position;
            ghost.transform.parent = Parent.GameObject.transform;
            var spriteRenderers = ghost.GetComponentsInChildren<SpriteRenderer>();
            // A prefab with no sprite renderers gets no tint or tween, and any earlier ghost tween
            // keeps running.
            if (spriteRenderers.Length > 0)
            {
                if (_ghostAnimation != null)
                {
                    // Only one ghost pulses per controller; making another stops the previous
                    // ghost's pulse.
                    _ghostAnimation.Kill();
                }
                for (var i = 0; i < spriteRenderers.Length; i++)
                {
                    var sr = spriteRenderers[i];
                    sr.color = default(Color).FromHex("cccccc77");
                }
                // One pulse cycle lasts twice this value: alpha falls to 0.10 over 0.5 s with all
                // renderers joined at time 0, then rises to 0.46 from 0.5 s to 1.0 s.
                var startingAnimationDuration = .5f;
                _ghostAnimation = DOTween.Sequence();
                for (var i = 0; i < spriteRenderers.Length; i++)
                {
                    var currentRenderer = spriteRenderers[i];
                    // The per-iteration local lets each lambda capture its own renderer.
                    _ghostAnimation.Join(DOTween.ToAlpha(() => currentRenderer.color, x => currentRenderer.color = x,
                        .10f, startingAnimationDuration));
                }
                for (var i = 0; i < spriteRenderers.Length; i++)
                {
                    var currentRenderer = spriteRenderers[i];
                    _ghostAnimation.Insert(startingAnimationDuration, DOTween.ToAlpha(() => currentRenderer.color,
                        x => currentRenderer.color = x, .46f, startingAnimationDuration));
                }
                // A loop count of -1 repeats until Kill.
                _ghostAnimation.SetLoops(-1);
            }
            // Nothing here keeps a reference to the ghost, so the caller must destroy it.
            ghost.name += "_ghost";
            return ghost;
        }

        public GameObject MakeGhost(Vector3 positionIJK)
        {
            // Grid coordinates are converted to a world position first.
            return MakeGhost(positionIJK.ToWorld());
        }

        /// <summary>
        /// Making internel constrol blocked and ability to install structure blocked
        /// </summary>
        protected void BlockPlaceableController(bool shouldBeBlocked)
        {
            if (GameObject != null)
            {
                // Without a GameObject the flag is not updated either.
                IsPlaceableControllerBlocked = shouldBeBlocked;
                var color = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;
                // Passing true includes inactive children, so hidden parts are blocked and tinted
                // too.
                var listeners = GameObject.GetComponentsInChildren<InputListener>(true);
                foreach (var listener in listeners)
                {
                    listener.IsBlocked = shouldBeBlocked;
                }

                var renderers = GameObject.GetComponentsInChildren<Renderer>(true);
                foreach (var renderer in renderers)
                {
                    // Sprites are tinted through their color, and other renderers through their
                    // material color.
                    if (renderer is SpriteRenderer)
                        (renderer as SpriteRenderer).color = color;
                    else
                    {
                        renderer.material.color = color;
                    }
                }
            }
        }
    }
}
