/*
 * Scene controller for what is planted in a bed. It loads the prefab named by the planterable type
 * and places the instance under the parent's object. It shows one growth stage at a time by
 * switching the prefab's children. Input listeners found on the instance can be subscribed to. A
 * tap can move the camera to the plant and open the ripening timer toolbar of the parent bed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Посаженное в грядку на сцене. Дочерние объекты префаба - стадии роста (PlanterableState)
    /// </summary>
    public class PlanterableController : Controller
    {
        // проигрывать ли появление тулбара таймера созревания
        public bool PlayAnimation { get; set; }

        public List<Renderer> AllRenderers { get; private set; }

        // число дочерних объектов-стадий в префабе (эффекты, добавленные позже, не стадии)
        private int _statesCount;

        public PlanterableController(PlanterableItem item, Controller parent) : base(item, parent)
        {
            Prefab = AssetBundleLoader.GetAsset<GameObject>(item.PlanterableType.PrefabForSceneName);
            PlayAnimation = true;
            AllRenderers = new List<Renderer>();
        }

        public override bool Instantiate()
        {
            GameObject = UnityEngine.Object.Instantiate(Prefab);
            if (Parent != null && Parent.GameObject != null)
            {
                GameObject.transform.parent = Parent.GameObject.transform;
            }

            // Counted right after instantiation, so children added later, such as effects, are
            // never switched by ChangeState.
            _statesCount = GameObject.transform.childCount;
            // Passing true also collects renderers on inactive children, which covers the hidden
            // stages.
            AllRenderers = GameObject.GetComponentsInChildren<Renderer>(true).ToList();
            return true;
        }

        public void RegisterListener<T>(bool inChildren, Action<InputEvent> listener)
        {
            // Does nothing before Instantiate has created the object.
            if (GameObject == null) return;

            InputListener[] listeners = inChildren
                ? GameObject.GetComponentsInChildren<InputListener>(true)
                : GameObject.GetComponents<InputListener>();

            for (int i = 0; i < listeners.Length; i++)
            {
                listeners[i].AddListener<T>(listener);
            }
        }

        public void ChangeState(int stateIndex)
        {
            if (GameObject == null) return;

            Transform root = GameObject.transform;
            // Example: with three stages, ChangeState(1) hides children 0 and 2 and shows 1; an
            // index outside 0..2 hides them all.
            for (int i = 0; i < _statesCount && i < root.childCount; i++)
            {
                root.GetChild(i).gameObject.SetActive(i == stateIndex);
            }
        }

        public void MoveToAndShowRipeningTimer()
        {
            BedItem bedItem = Parent != null ? Parent.Item as BedItem : null;
            if (bedItem == null) return;

            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(GrowingBedRipeningAndBoostController), this))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                CameraUtils.MoveToObject(GameObject, UnityEngine.Vector3.zero, () =>
                {
                    // The bed is checked inside the camera callback, so a bed emptied or ripened
                    // during the move gets no timer toolbar.
                    if (!bedItem.IsEmpty && !bedItem.IsReadyForCollecting)
                    {
                        GrowingBedRipeningAndBoostController toolbar = GrowingBedRipeningAndBoostController.CreateToolbar(bedItem, this);
                        toolbar.PlayAnimation = PlayAnimation;
                        toolbar.Instantiate();
                    }
                });
            }
        }
    }
}
