/*
 * Offers to restore an altar. The constructor is private, so CreateToolbar either reuses an
 * already-open instance, retargeting its item and parent, or builds a new one. Instantiate hides
 * the parent altar's marker and fills the view from the altar type. During a tutorial it also adds
 * a pointing hand over the button. The button's click restores the altar and closes the toolbar,
 * and ClearToolbar shows the marker again.
 */
namespace Assets.Entities
{
    using UnityEngine;

    public class AltarRestoreToolbar : BasicActionToolbarController
    {
        private TouchingHandleStatic _restoreHandle;

        private AltarRestoreToolbar(AltarItem item, Arch.Mvc.Controller parent) : base(item, parent)
        {
            
        }

        public static AltarRestoreToolbar CreateToolbar(AltarItem item, Arch.Mvc.Controller parent)
        {
            AltarRestoreToolbar controller = null;

            // Reusing the open toolbar avoids a second instance and just points it at the new
            // altar.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(AltarRestoreToolbar)))
            {
                controller =
                    Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(AltarRestoreToolbar)) as
                        AltarRestoreToolbar;

                controller.Item = item;
                controller.Parent = parent;
            }
            else
            {
                controller = new AltarRestoreToolbar(item, parent);
            }

            return controller;
        }

        public override bool Instantiate()
        {
            var isInstantiatedOk = base.Instantiate();

            if (isInstantiatedOk)
            {
                // A parent that is not an AltarController skips hiding the marker.
                var altar = Parent as AltarController;

                if (altar != null)
                {
                    altar.ShowNVT(false);
                }

                var item = Item as AltarItem;
                // The view shows the altar type's name, its restore toll and its restore reward.
                Fill(item.Type.Name, 0, item.Type.TollForRestore, false, item.Type.RewardForRestore);

                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    // The hand is parented under the toolbar so it moves and is destroyed with it,
                    // and it is placed on the restore button.
                    _restoreHandle = new TouchingHandleStatic(0.2f,
                                                    TouchingHandleStatic.HandOrientation.RightBottom, 1.0f);
                    _restoreHandle.Instantiate();
                    _restoreHandle.GameObject.transform.parent = GameObject.transform;
                    _restoreHandle.SetPosition(_view.Button.transform.position);
                }
            }

            return isInstantiatedOk;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                var item = Item as AltarItem;
                item.Restore();

                // The goal event is sent only during a tutorial, after Restore has run.
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Arch.Events.GoalAccomplishedEvent(this));
                }

                // The toolbar closes itself right after restoring, which reaches ClearToolbar.
                Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
            }));
        }

        protected override void ClearToolbar()
        {
            var altar = Parent as AltarController;

            if (altar != null)
            {
                // This undoes the marker hiding done in Instantiate.
                altar.ShowNVT(true);
            }
        }
    }
}
