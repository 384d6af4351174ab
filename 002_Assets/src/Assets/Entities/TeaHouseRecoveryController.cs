/*
 * Toolbar that offers to restore a tea house, showing its restore time, toll and reward and
 * starting the restore on a button press. CreateToolbar reuses an already open instance by
 * retargeting its Item and Parent, otherwise it builds a new one. While the toolbar is open the
 * tea house's NVT is hidden, and ClearToolbar shows it again. During a tutorial stage a hint hand
 * is placed on the button, and the goal-accomplished event is sent by whichever button listener
 * applies.
 */
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

namespace Assets.Entities
{
    public class TeaHouseRecoveryController : BasicActionToolbarController
    {
        private TouchingHandleStatic _recoveryHandle;

        /// <summary>
        /// Private so instances come only through CreateToolbar.
        /// </summary>
        private TeaHouseRecoveryController(TeaHouseItem item, Arch.Mvc.Controller parent) : base(item, parent)
        {
        }

        public static TeaHouseRecoveryController CreateToolbar(TeaHouseItem item, Arch.Mvc.Controller parent)
        {
            TeaHouseRecoveryController teaHouseRecoveryController;
            // An already open toolbar is reused and pointed at the new item and parent instead of
            // opening a second one.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(TeaHouseRecoveryController)))
            {
                teaHouseRecoveryController = Toolbox.Instance.UserInterfacesManager
                        .FindAlreadyOpenToolbar(typeof(TeaHouseRecoveryController))
                    as TeaHouseRecoveryController;
                teaHouseRecoveryController.Item = item;
                teaHouseRecoveryController.Parent = parent;
            }
            else
                teaHouseRecoveryController = new TeaHouseRecoveryController(item, parent);

            return teaHouseRecoveryController;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();
            if (result)
            {
                var teaHouseController = Parent as TeaHouseController;
                if (teaHouseController != null)
                    teaHouseController.ShowNVT(false);
                var teaHouseItem = (TeaHouseItem) Item;
                Fill(teaHouseItem.TeaHouseType.Name, teaHouseItem.TeaHouseType.RestoreTime,
                    teaHouseItem.TeaHouseType.TollForRestore, false, teaHouseItem.TeaHouseType.RewardForRestore);

                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    _recoveryHandle =
                        new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                    _recoveryHandle.Instantiate();
                    _recoveryHandle.GameObject.transform.parent = _view.Button.transform;
                    _recoveryHandle.SetPosition(_view.Button.transform.position);
                    // Inserted at index 0 so it runs before the listener from LinkEvents, and it
                    // removes itself after one click. The field is not cleared here, so the
                    // LinkEvents listener sees a non-null handle and does not send the goal event
                    // a second time.
                    EventDelegate teaHouseRestored = null;
                    teaHouseRestored = new EventDelegate(() =>
                    {
                        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                        _view.Button.onClick.Remove(teaHouseRestored);
                        _recoveryHandle.Destroy();
                    });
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

                // Sends the goal event only when no hint was created, because the hint's own
                // listener already sends it.
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow && _recoveryHandle == null)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                }
                
                var teaHouseItem = (TeaHouseItem) Item;
                teaHouseItem.StartRestoring();
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
            }));
        }

        protected override void ClearToolbar()
        {
            var teaHouseController = Parent as TeaHouseController;
            if (teaHouseController != null)
                teaHouseController.ShowNVT(true);
            
            // Removes the hint if the toolbar closes before the button was pressed.
            if (_recoveryHandle != null)
            {
                _recoveryHandle.Destroy();
                _recoveryHandle = null;
            }

            base.ClearToolbar();
        }
    }
}
