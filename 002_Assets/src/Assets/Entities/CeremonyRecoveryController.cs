/*
 * Toolbar that offers to restore a ceremony item. It fills in the name, restore time, toll and
 * reward from the item's ceremony type. Its button starts restoring unless the item is blocked,
 * then closes the toolbar. While it is open, the parent ceremony controller's NVT is hidden, and
 * it is shown again when the toolbar is cleared. During a tutorial stage, a pointing hand is
 * placed on the button and the first click dispatches a goal-accomplished event.
 */
namespace Assets.Entities
{
    public class CeremonyRecoveryController : BasicActionToolbarController
    {
        private TouchingHandleStatic _recoveryHandle;

        private CeremonyRecoveryController(CeremonyItem item, Arch.Mvc.Controller parent)
            : base(item, parent)
        {
        }

        /// <summary>
        /// Reuses the toolbar of this type that the interface manager reports as open, repointing
        /// its Item and Parent; otherwise it constructs a new one through the private constructor.
        /// </summary>
        public static CeremonyRecoveryController CreateToolbar(CeremonyItem item, Arch.Mvc.Controller parent)
        {
            CeremonyRecoveryController controller = null;

            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(CeremonyRecoveryController)))
            {
                controller = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(CeremonyRecoveryController)) as CeremonyRecoveryController;
                controller.Item = item;
                controller.Parent = parent;
            }
            else
            {
                controller = new CeremonyRecoveryController(item, parent);
            }

            return controller;
        }

        public override bool Instantiate()
        {
            var res = base.Instantiate();

            if (res)
            {
                var parent = Parent as CeremonyController;
                if (parent != null)
                {
                    parent.ShowNVT(false);
                }

                CeremonyItem item = (CeremonyItem)Item;

                Fill(item.CeremonyType.Name, item.CeremonyType.RestoreTime, item.CeremonyType.TollForRestore, false, item.CeremonyType.RewardForRestore);

                if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
                {
                    _recoveryHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                    _recoveryHandle.Instantiate();
                    _recoveryHandle.GameObject.transform.parent = _view.Button.transform;
                    _recoveryHandle.SetPosition(_view.Button.transform.position);

                    // Declared before it is assigned so the delegate can remove itself from
                    // onClick, which limits this handler to the first click.
                    EventDelegate teaHouseRestored = null;
                    teaHouseRestored = new EventDelegate(delegate
                    {
                        Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Arch.Events.GoalAccomplishedEvent(this));
                        _view.Button.onClick.Remove(teaHouseRestored);
                        _recoveryHandle.Destroy();
                    });

                    // Inserted at the front so it runs before the other click handlers, including
                    // the one from LinkEvents that closes the toolbar.
                    _view.Button.onClick.Insert(0, teaHouseRestored);
                }
            }

            return res;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view.Button.onClick.Add(new EventDelegate(delegate
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                // The goal is dispatched here only when no tutorial hand was created; otherwise
                // the front-inserted handler from Instantiate dispatches it.
                if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow && _recoveryHandle == null)
                {
                    Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Arch.Events.GoalAccomplishedEvent(this));
                }

                CeremonyItem item = (CeremonyItem)Item;
                // A blocked item is not restored, but the toolbar still closes below.
                if (!item.IsBlocked)
                {
                    item.StartRestoring();
                }
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
            }));
        }

        protected override void ClearToolbar()
        {
            // Undoes the ShowNVT(false) call made in Instantiate.
            var parent = Parent as CeremonyController;
            if (parent != null)
            {
                parent.ShowNVT(true);
            }
            if (_recoveryHandle != null)
            {
                _recoveryHandle.Destroy();
            }
            base.ClearToolbar();
        }
    }
}
