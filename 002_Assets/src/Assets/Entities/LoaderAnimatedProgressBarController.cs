/*
 * Wraps the _LoaderAnimatedProgressBar prefab as a Controller. The constructor loads the prefab.
 * Instantiate runs the base step and, only when that succeeds, adds the prefab as a child of the
 * given parent and starts its animation. AddDepth shifts the depth of every child widget relative
 * to the host, and Destroy removes the instance before the base cleanup.
 */
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    public class LoaderAnimatedProgressBarController : Controller
    {
        private LoaderAnimatedProgressView _view;
        private GameObject _additionalParent;

        public LoaderAnimatedProgressBarController(GameObject additionalParent = null)
            : base(null)
        {
            this.Prefab = Resources.Load<GameObject>("_LoaderAnimatedProgressBar");

            _additionalParent = additionalParent;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
                this.InstantiateController();

            return result;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            this.GameObject = NGUITools.AddChild(_additionalParent, this.Prefab);
            _view = this.GameObject.GetComponent<LoaderAnimatedProgressView>();
            _view.StartAnimation();
        }


        public void AddDepth(int depth)
        {
            UIWidget[] children = this.GameObject.GetComponentsInChildren<UIWidget>();
            for (int i = 0; i < children.Length; i++)
            {
                // Depths are added rather than assigned, so a child at depth 2 under a host of
                // depth 10 ends up at 12.
                children[i].depth += depth;
            }
        }

        public override void Destroy(Item item = null)
        {
            NGUITools.Destroy(GameObject);
            base.Destroy(item);
        }
    }
}
