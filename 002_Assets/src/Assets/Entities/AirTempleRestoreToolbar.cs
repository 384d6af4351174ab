/*
 * Offers a toolbar to restore the hub building, showing its name, recovery time, cost and reward,
 * and calls Restore on the hub item when its button is pressed. Only one toolbar is kept. An open
 * one is reused and pointed at the new item and parent. During the tutorial a pointing hand is
 * placed over the button, and it is destroyed when the toolbar is cleared.
 */
namespace Assets.Entities
{
    using Arch.Mvc;
    using Arch.Events;

    public class AirTempleRestoreToolbar : BasicActionToolbarController
    {
        private TouchingHandleStatic _restoreHandle;

        private AirTempleRestoreToolbar(AirTempleItem item, Controller parent) : base(item.AsDialogItem, parent) { }

        public static AirTempleRestoreToolbar CreateToolbar(AirTempleItem item, Controller parent)
        {
            AirTempleRestoreToolbar _toolbar = null;

            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(AirTempleRestoreToolbar)))
            {
                _toolbar = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(AirTempleRestoreToolbar))
                               as AirTempleRestoreToolbar;

                // A reused toolbar is re-targeted here, and the click handler reads Item only when
                // clicked, so it always acts on the most recently assigned item.
                _toolbar.Item = item.AsDialogItem;
                _toolbar.Parent = parent;
            }
            else
            {
                _toolbar = new AirTempleRestoreToolbar(item, parent);
            }

            return _toolbar;
        }

        public override bool Instantiate()
        {
            var isCreated = base.Instantiate();
            if (isCreated)
            {
                var _item = (Item as TempleDialogItem).TempleItem as AirTempleItem;

                // The reward isn't secret: it is shown, as in the other restore toolbars.
                Fill(_item.AirTempleType.Name,
                     _item.AirTempleType.RecoveryTime,
                     _item.AirTempleType.RestoreCost,
                     isRewardSecret: false,
                     rewards: _item.AirTempleType.RecoveryReward);
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    _restoreHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                    _restoreHandle.Instantiate();
                    // The hand is parented under the toolbar so that it moves with the toolbar. It
                    // is placed at the button's world position.
                    _restoreHandle.GameObject.transform.parent = GameObject.transform;
                    _restoreHandle.SetPosition(_view.Button.transform.position);
                }
            }

            return isCreated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                var _item = (Item as TempleDialogItem).TempleItem as AirTempleItem;
                // Restore runs before the toolbar closes, while Item is still set. Closing the
                // toolbar comes last in the handler.
                _item.Restore();
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                }
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
            }));
        }
        protected override void ClearToolbar()
        {
            if (_restoreHandle != null)
            {
                // The hand exists only if the toolbar was instantiated during the tutorial, which
                // is why a null check is needed before destroying it.
                _restoreHandle.Destroy();
            }
            base.ClearToolbar();
        }
    }
}
