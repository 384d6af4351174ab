/*
 * Shows the restore toolbar for a light temple: its name, recovery time, toll and reward, plus a
 * button that starts the restore. Instances come only from CreateToolbar, which reuses an already
 * open toolbar of this type by re-pointing its Item and Parent. While the toolbar is shown, the
 * parent LightTempleController's NVT is hidden; ClearToolbar shows it again. During a tutorial
 * stage, a hand pointer marks the button and is destroyed on clear.
 */
using Assets.Common;
using Assets.Entities;
using Assets.Arch.Events;

namespace Assets.Entities
{
    public class LightTempleRestoreToolbar : BasicActionToolbarController
    {
        private TouchingHandleStatic _restoreHandle = null;

        /// <summary>
        /// Private, so that CreateToolbar decides between reuse and creation.
        /// </summary>
        private LightTempleRestoreToolbar(LightTempleItem item, Assets.Arch.Mvc.Controller parent) : base(item.AsDialogItem, parent)
        {
        }

        public static LightTempleRestoreToolbar CreateToolbar(LightTempleItem item, Assets.Arch.Mvc.Controller parent)
        {
            LightTempleRestoreToolbar toolbar = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(LightTempleRestoreToolbar)))
            {
                toolbar = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(LightTempleRestoreToolbar)) as LightTempleRestoreToolbar;
                toolbar.Item = item.AsDialogItem;
                toolbar.Parent = parent;
            }
            else
            {
                toolbar = new LightTempleRestoreToolbar(item, parent);
            }
            return toolbar;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                LightTempleController myParent = Parent as LightTempleController;
                if (myParent != null)
                {
                    myParent.ShowNVT(false);
                }

                // Item is the temple's dialog item, and the temple is reached through its
                // TempleItem.
                LightTempleItem myItem = (Item as TempleDialogItem).TempleItem as LightTempleItem;
                Fill(myItem.LightTempleType.Name, myItem.LightTempleType.RecoveryTime, myItem.LightTempleType.TollForRestore, false, myItem.LightTempleType.RewardForRestore);

                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    // Created only during a tutorial stage; ClearToolbar destroys it if present.
                    _restoreHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom);
                    _restoreHandle.Instantiate();
                    _restoreHandle.GameObject.transform.parent = GameObject.transform;
                    _restoreHandle.SetPosition(_view.Button.transform.position);
                }
            }
            return result;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            // Restore is called before the tutorial goal event, and the toolbar then closes
            // whatever the outcome of the spend.
            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                LightTempleItem myItem = (Item as TempleDialogItem).TempleItem as LightTempleItem;
                myItem.Restore();
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                }
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
            }));
        }

        /// <summary>
        /// Shows the parent's NVT again before the base cleanup.
        /// </summary>
        protected override void ClearToolbar()
        {
            LightTempleController myParent = Parent as LightTempleController;
            if (myParent != null)
            {
                myParent.ShowNVT(true);
            }
            if (_restoreHandle != null)
            {
                _restoreHandle.Destroy();
            }
            base.ClearToolbar();
        }
    }
}
