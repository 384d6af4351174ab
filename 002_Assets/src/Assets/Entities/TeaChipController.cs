/*
 * Wraps a tea chip item in a UI object. The prefab named by the chip type is loaded when the
 * controller is built. It is cloned under the parent's object on instantiation and removed through
 * NGUI on destroy.
 */
using System;
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    public class TeaChipController : Controller
    {
        public TeaChipController(TeaChipItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>(item.TeaChipType.PrefabForUIName);
        }

        public override void InstantiateController()
        {
            GameObject = UnityEngine.Object.Instantiate(Prefab);
            GameObject.transform.parent = Parent.GameObject.transform;

        }

        public override void Destroy(Item item = null)
        {
            if (GameObject != null)
            {
                NGUITools.Destroy(GameObject);
            }
        }
    }
}
