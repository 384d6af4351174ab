/*
 * Shows the restore toolbar for a stall: its name, restore time, toll and reward, plus a button
 * that starts restoring. While the toolbar is open, the parent stall's NVT icon is hidden, and
 * ClearToolbar shows it again. During a tutorial stage a pointing hand is placed on the button,
 * and a click reports a GoalAccomplishedEvent through the global dispatcher. CreateToolbar keeps a
 * single instance by retargeting an open one.
 */
using Assets.Arch.Events;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class StallRecoveryController : BasicActionToolbarController
    {
        private TouchingHandleStatic _recoveryHandle;

        private StallRecoveryController(StallItem item, Arch.Mvc.Controller parent)
            : base(item, parent)
        {

        }

        /// <summary>
        /// Reuses an open restore toolbar, pointing it at the new item and parent; otherwise builds
        /// a new one.
        /// </summary>
        public static StallRecoveryController CreateToolbar(StallItem item, Arch.Mvc.Controller parent)
        {
            StallRecoveryController result = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(StallRecoveryController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(StallRecoveryController)) as StallRecoveryController;
                result.Item = item;
                result.Parent = parent;
            }
            else
            {
                result = new StallRecoveryController(item, parent);
            }

            return result;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                var stallController = Parent as StallController;
                if (stallController != null)
                {
                    stallController.ShowNVT(false);
                }

                StallItem stallItem = Item as StallItem;

                // All displayed values come from the stall's type, not from the item's own
                // progress.
                Fill(stallItem.StallType.Name, stallItem.StallType.TimeForRestore, stallItem.StallType.TollForRestore, false, stallItem.StallType.RewardForRestore);

                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    // The hand is parented to the button and placed at the button's position.
                    _recoveryHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom);
                    _recoveryHandle.Instantiate();
                    _recoveryHandle.GameObject.transform.parent = _view.Button.transform;
                    _recoveryHandle.SetPosition(_view.Button.transform.position);
                    EventDelegate teaHouseRestored = null;
                    // A one-shot handler: it reports the goal, removes itself, and destroys the
                    // hand. The local variable is declared first so that the lambda can refer to
                    // itself when removing.
                    teaHouseRestored = new EventDelegate(() =>
                        {
                            GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                            _view.Button.onClick.Remove(teaHouseRestored);
                            _recoveryHandle.Destroy();
                        });

                    // Inserted at the front so that it runs ahead of handlers already on the
                    // button, including the one added by LinkEvents.
                    _view.Button.onClick.Insert(0, teaHouseRestored);
                }
            }

            return result;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // Reports the goal here only when no hand was created, because the hand's own
                // handler reports it otherwise.
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow && _recoveryHandle == null)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                }
                StallItem stallItem = Item as StallItem;
                // A blocked stall is not restored, but the toolbar still closes.
                if (!stallItem.IsBlocked)
                {
                    stallItem.StartRestoring();
                }

                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
            }));
        }

        /// <summary>
        /// Shows again the NVT icon hidden in Instantiate and removes any tutorial hand before the
        /// base cleanup.
        /// </summary>
        protected override void ClearToolbar()
        {
            StallController stallController = Parent as StallController;
            if (stallController != null)
            {
                stallController.ShowNVT(true);
            }
            if (_recoveryHandle != null)
            {
                _recoveryHandle.Destroy();
            }
            base.ClearToolbar();
        }

    }
}
