/*
 * Shows the ripening or restoring countdown for a plantation together with a boost button. The
 * timer used depends on the item's state: PRODUCING reads growing times and any other state reads
 * restoring times, both through the GetTimeToFinish and GetFullTime overrides. Outside a tutorial
 * stage the boost button needs two clicks, the first arming a confirmation. While the toolbar is
 * open the parent's NVT is hidden; ClearToolbar shows it again and removes any tutorial hand.
 */
using Assets.Common;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Arch.Interop;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class PlantationRipeningAndBoostController : BasicBoostToolbarController
    {
        /// <summary>
        /// Kept in a field so that ClearToolbar can destroy the hand if one was created.
        /// </summary>
        private TouchingHandleStatic _handle;

        /// <summary>
        /// Private, so instances come only through CreateToolbar.
        /// </summary>
        private PlantationRipeningAndBoostController(PlantationItem item, Controller parent)
            : base(item, parent)
        {
            
        }

        public static PlantationRipeningAndBoostController CreateToolbar(PlantationItem item, Controller parent)
        {
            PlantationRipeningAndBoostController returnToolbar = null;
            // Reuses the open toolbar of this type and retargets it to the new item and parent.
            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(PlantationRipeningAndBoostController)))
            {
                returnToolbar = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(PlantationRipeningAndBoostController)) as PlantationRipeningAndBoostController;
                returnToolbar.Item = item;
                returnToolbar.Parent = parent;
            }
            else
            {
                returnToolbar = new PlantationRipeningAndBoostController(item, parent);
            }

            return returnToolbar;
        }

        public override bool Instantiate()
        {
            var ans = base.Instantiate();
            // Skips setup when the parent has no game object, though the base result is still
            // returned.
            if (ans && Parent.GameObject != null)
            {
                var currentParent = (PlantationController)Parent;
                if (currentParent != null)
                {
                    currentParent.ShowNVT(false);
                }
                var currentItem = (PlantationItem)Item;

                Fill(currentItem.PlantationType.Name);
                Update();

                TutorialHandle();
            }
            return ans;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view.Button.onClick.Add(new EventDelegate(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");

                // Outside a tutorial, the first click only arms the confirmation; a second click,
                // or any click during a tutorial, performs the boost.
                if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow || _view.Button.IsConfirmationActive)
                {
                    _view.Button.IsConfirmationActive = false;
                    var currentItem = (PlantationItem)Item;
                    // The boost is chosen by state: growing while producing, restoring otherwise.
                    if (currentItem.CurrentState == StructureState.PRODUCING)
                    {
                        currentItem.BoostGrowing();
                    }
                    else
                    {
                        currentItem.BoostRestoring();
                    }

                    // Stops the base class timer listener before the toolbar closes.
                    MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_timerListener);

                    MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
                }
                else
                {
                    _view.Button.IsConfirmationActive = true;
                }

            }));
        }

        private void TutorialHandle()
        {
            if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
            {
                _handle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                _handle.Instantiate();
                _handle.GameObject.transform.parent = GameObject.transform;
                _handle.SetPosition(_view.Button.transform.position);

                // A second handler, run only if the tutorial stage is still active at click time,
                // reports the goal and removes the hand.
                _view.Button.onClick.Add(new EventDelegate(() =>
                {
                    if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
                    {
                        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                        _handle.Destroy();
                    }
                }));
            }
        }

        protected override int GetTimeToFinish()
        {
            var ans = 0;

            var currentItem = (PlantationItem)Item;
            // E.g. a producing plantation with 30 left returns 30; in any other state the
            // restoring time is returned.
            ans = currentItem.CurrentState == StructureState.PRODUCING ? currentItem.TimeToFinishGrowing : currentItem.TimeToFinishRestoring;

            return ans;
        }

        protected override int GetFullTime()
        {
            var ans = 0;

            var currentItem = (PlantationItem)Item;
            // Uses the same state split as GetTimeToFinish, so both values always describe the
            // same process.
            ans = currentItem.CurrentState == StructureState.PRODUCING ? currentItem.PlantationType.ProducingGatherable.ProducingTime : currentItem.PlantationType.RecoveryTime;

            return ans;
        }

        protected override bool GetNeedToCheckConfirmationInUpdate()
        {
            return true;
        }

        /// <summary>
        /// After the base cleanup, undoes what Instantiate did: shows the parent's NVT and destroys
        /// the tutorial hand if one was made.
        /// </summary>
        protected override void ClearToolbar()
        {
            base.ClearToolbar();

            var currentParent = (PlantationController)Parent;
            if (currentParent != null)
            {
                currentParent.ShowNVT(true);
            }

            if(_handle != null)
                _handle.Destroy();
        }
    }
}
