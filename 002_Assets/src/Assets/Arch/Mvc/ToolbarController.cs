/*
 * Base for the toolbars that open over a scene object (a bed, a building): one at a time, as the
 * UserInterfacesManager's active toolbar. The object is made once under the dialogs parent and
 * kept for the next opening; closing the toolbar clears it and hides it. The toolbar stands where
 * its object's scene pivot (WindowToControllerPivotPoint) falls on the interface camera.
 */
using Assets.Entities;
using UnityEngine;

namespace Assets.Arch.Mvc
{
    public abstract class ToolbarController : UserInterfaceController
    {
        protected ToolbarView _uniView;

        public bool CanBeOpenedAboveDialog { get; set; }

        public ToolbarController(Item item, Controller parent, bool canBeOpenedAboveDialog = false) : base(item, parent)
        {
            CanBeOpenedAboveDialog = canBeOpenedAboveDialog;
            _openInterfaceSoundName = AudioEffectsController.OpenToolbar;
            _closeInterfaceSoundName = AudioEffectsController.CloseToolbar;
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                var userInterfacesManager = MonoSingleton<Toolbox>.Instance.UserInterfacesManager;
                userInterfacesManager.RegistrateToolbar(this);
                result = userInterfacesManager.ActiveToolbar == this;
            }

            if (result)
            {
                if (Parent != null && !Parent.Children.Contains(this))
                {
                    Parent.Children.Add(this);
                }
                InstantiateController();
            }
            return result;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            if (GameObject == null)
            {
                GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.GameObject, Prefab);
                _uniView = FindView(typeof(ToolbarView)) as ToolbarView;
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.SetToolbarAsAlreadyOpened(this);
            }

            GameObject.SetActive(true);
        }

        /// <summary>
        /// Puts the toolbar's WindowPivotCenter on the pivot of the object it opens over (the
        /// parent's object unless another is given), carried from the main camera to the interface
        /// camera.
        /// </summary>
        public void SetPositionUsingPivotScripts(GameObject objectToOpenOver = null)
        {
            if (objectToOpenOver == null && Parent != null)
            {
                objectToOpenOver = Parent.GameObject;
            }
            if (GameObject == null || objectToOpenOver == null)
            {
                return;
            }

            var parentPivot = objectToOpenOver.GetComponent<WindowToControllerPivotPoint>();
            var pivotSource = parentPivot != null && parentPivot.PivotPoint != null ? parentPivot.PivotPoint : objectToOpenOver.transform;

            var uimController = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController;
            var worldPosition = uimController.UICamera.ScreenToWorldPoint(uimController.MainCamera.WorldToScreenPoint(pivotSource.position));
            worldPosition.z = 0;

            var windowPivot = GameObject.GetComponent<WindowPivotCenter>();
            var offset = windowPivot != null && windowPivot.PivotPoint != null ? windowPivot.PivotPoint.position - GameObject.transform.position : Vector3.zero;
            offset.z = 0;

            GameObject.transform.position = worldPosition - offset;
        }

        public virtual void PrepareDraggableItemsToDrag()
        {
        }

        /// <summary>
        /// Undoes what the toolbar filled in, so the kept object can be opened again.
        /// </summary>
        protected virtual void ClearToolbar()
        {
        }

        public override void Destroy(Item item = null)
        {
            PlaySound(_closeInterfaceSoundName);
            UnLinkEvents();
            ClearToolbar();
            base.Hide(item);
            base.Destroy(item);
        }
    }
}
