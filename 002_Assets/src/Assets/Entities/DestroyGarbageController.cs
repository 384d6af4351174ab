/*
 * Builds the toolbar that starts destroying a garbage item. It fills the shared action toolbar
 * with the garbage type's name, destroy time, toll and reward. A click on its button plays a
 * sound, sets the item burning and closes the toolbar. CreateToolbar rebinds a toolbar of this
 * type that is already open, or else constructs a new one, and the caller then calls Instantiate.
 * During a tutorial stage a pointing hand is attached to the button and is removed when the
 * toolbar is cleared.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    public class DestroyGarbageController : BasicActionToolbarController
    {
        TouchingHandleStatic _restoreHandle;

        /// <summary>
        /// Private, so instances come only through CreateToolbar, which can hand back an already
        /// open one instead.
        /// </summary>
        DestroyGarbageController(GarbageItem item, Assets.Arch.Mvc.Controller parent)
            : base(item, parent)
        {
            _actionButtonText = "Buttons_destroy";
        }

        public static DestroyGarbageController CreateToolbar(GarbageItem item, Assets.Arch.Mvc.Controller parent)
        {
            DestroyGarbageController result = null;
            // When a toolbar of this type is already open, it is rebound to the new item and
            // parent, so no second instance is built. The as cast gives null if the found toolbar
            // is of another type.
            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(DestroyGarbageController)))
            {
                result = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(DestroyGarbageController)) as DestroyGarbageController;
                result.Item = item;
                result.Parent = parent;
            }
            else
            {
                result = new DestroyGarbageController(item, parent);
            }
            return result;
        }

        public override bool Instantiate()
        {
            // Filling and the tutorial hand happen only when the base instantiation succeeded.
            // Item must hold a GarbageItem for the cast below to work.
            bool result = base.Instantiate();
            if (result)
            {
                var _item = Item as GarbageItem;
                Fill(_item.GarbageType.Name, _item.GarbageType.TimeForDestroy, _item.GarbageType.TollForDestroy, true, _item.RewardForDestroy);

                TutorialHandle();
            }
            return result;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                GarbageItem _item = Item as GarbageItem;
                _item.StartBurning();
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
            }));
        }

        void TutorialHandle()
        {
            if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
            {
                // The hand is parented to the button so it follows it, and it is placed on the
                // button's position. The extra click handler runs alongside the button's other
                // handlers, so a single click can also report the tutorial goal and remove the
                // hand.
                _restoreHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                _restoreHandle.Instantiate();
                _restoreHandle.GameObject.transform.parent = _view.Button.transform;
                _restoreHandle.SetPosition(_view.Button.transform.position);
                _view.Button.onClick.Add(new EventDelegate(() =>
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                    _restoreHandle.Destroy();
                    MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar(false);
                }));
            }
        }

        protected override void ClearToolbar()
        {
            // Stays null when no tutorial stage was active, so the hand is destroyed only if one
            // was made.
            if (_restoreHandle != null)
            {
                _restoreHandle.Destroy();
            }
            base.ClearToolbar();
        }
    }
}
