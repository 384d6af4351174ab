/*
 * Shows the "start moving" arrow tooltip over a scene object, keeping only one open and reusing it
 * when it is already shown. Instantiation places it over the parent's on-screen position and
 * starts the press animation. Destroy resets that animation before the base teardown.
 */
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    public class MovableArrowController : ToolbarController
    {
        MovableArrowController(Item item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("StartMovingTooltip");
        }

        public static MovableArrowController CreateToolbar(Item item, Controller parent)
        {
            MovableArrowController controller;
            // An open toolbar of this type is repointed at the new item and parent instead of a
            // second one being built.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(MovableArrowController)))
            {
                controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(MovableArrowController)) as MovableArrowController;
                controller.Item = item;
                controller.Parent = parent;
            }
            else
            {
                controller = new MovableArrowController(item, parent);
            }
            return controller;
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();

            if (result && (Parent.GameObject != null))
            {
                var mainCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
                var uiCamera = Toolbox.Instance.UserInterfacesManagerController.UICamera;
                // The main camera projects the parent's world position to the screen, and the UI
                // camera maps that point back into UI space. This puts the tooltip over the object
                // as seen on screen, and pivot scripts then adjust it.
                Vector3 worldPos = mainCamera.WorldToScreenPoint(Parent.GameObject.transform.position);
                worldPos.z = 0;
                GameObject.transform.position = uiCamera.ScreenToWorldPoint(worldPos);
                SetPositionUsingPivotScripts();
                var animation = GameObject.GetComponent<MovableArrowAnimation>();
                animation.ExecutePressActivity();
            }

            return result;
        }

        public override void Destroy(Item item = null)
        {
            // The unpress reset runs only while the view exists, and base.Destroy always receives
            // null, whatever item was passed.
            if (GameObject != null)
            {
                var animation = GameObject.GetComponent<MovableArrowAnimation>();
                animation.ExecuteUnPressActivity();
            }

            base.Destroy(null);
        }
    }
}
