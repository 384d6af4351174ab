/*
 * Boost toolbar for a producing totem. A single instance is reused while it is open, it shows the
 * totem's remaining production time, and a confirmed click boosts production and closes the
 * toolbar.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Common;

namespace Assets.Entities
{
    public class TotemBoostController : BasicBoostToolbarController
    {
        private TotemBoostController(TotemItem item, Arch.Mvc.Controller parent) : base(item, parent)
        {
        }

        public static TotemBoostController CreateToolbar(TotemItem item, Arch.Mvc.Controller parent)
        {
            TotemBoostController controller = null;
            // An already open toolbar of this type is retargeted to the new totem and parent
            // instead of a second one being created.
            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(TotemBoostController)))
            {
                controller = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(TotemBoostController)) as TotemBoostController;
                controller.Item = item;
                controller.Parent = parent;
            }
            else
            {
                controller = new TotemBoostController(item, parent);
            }
            return controller;
        }

        public override bool Instantiate()
        {
            var instantiated = base.Instantiate();
            // Filling is skipped when the parent has no GameObject, though the instantiation
            // result is still returned.
            if (instantiated && Parent.GameObject != null)
            {
                TotemItem totemItem = (TotemItem)Item;
                Fill(totemItem.Type.Name);
                Update();
            }
            return instantiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _view.Button.onClick.Add(new EventDelegate(delegate
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");

                // Two clicks are needed: the first only arms confirmation, and the second removes
                // the timer listener, boosts the totem and closes the parent's child toolbar.
                // During a tutorial stage the first click already boosts.
                if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow || _view.Button.IsConfirmationActive)
                {
                    _view.Button.IsConfirmationActive = false;
                    MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_timerListener);

                    TotemItem totemItem = (TotemItem)Item;
                    totemItem.BoostProduction();

                    MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
                }
                else
                {
                    _view.Button.IsConfirmationActive = true;
                }
            }));
        }

        /// <summary>
        /// The remaining time comes from the item, while GetFullTime uses the totem type's
        /// ProducingTime.
        /// </summary>
        protected override int GetTimeToFinish() 
        {
            var itemCasted = Item as TotemItem;
            return itemCasted.TimeToFinish;
        }

        protected override int GetFullTime()
        {
            var itemCasted = Item as TotemItem;
            return itemCasted.Type.ProducingTime;
        }

        protected override bool GetNeedToCheckConfirmationInUpdate()
        {
            return true;
        }
    }
}
