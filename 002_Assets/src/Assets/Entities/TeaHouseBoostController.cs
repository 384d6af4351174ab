/*
 * Runs the boost toolbar for a tea house. CreateToolbar reuses an already open toolbar of this
 * type by retargeting it, and Instantiate fills it with the house name and refreshes it. The
 * button needs two clicks: the first arms a confirmation, and the second calls BoostRestoring and
 * closes the child toolbar. Time values for the base class come from the house's remaining and
 * full restore times, and during a tutorial stage a pointing hand is shown over the button.
 */
using Assets.Arch.Events;
using System;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class TeaHouseBoostController : BasicBoostToolbarController
    {
        private TouchingHandleStatic _handle;

        /// <summary>
        /// Private, so instances come only from CreateToolbar.
        /// </summary>
        private TeaHouseBoostController(TeaHouseItem item, Controller parent) : base(item, parent)
        {
        }

        public static TeaHouseBoostController CreateToolbar(TeaHouseItem item, Controller parent)
        {
            TeaHouseBoostController retVal = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(TeaHouseBoostController)))
            {
                // The open instance is kept and only its Item and Parent are swapped, so handlers
                // already linked on it now act on the new house.
                retVal = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(TeaHouseBoostController)) as TeaHouseBoostController;
                retVal.Item = item;
                retVal.Parent = parent;
            }
            else
            {
                retVal = new TeaHouseBoostController(item, parent);
            }

            return retVal;
        }

        public override bool Instantiate()
        {
            Boolean toolbarInstantiated = base.Instantiate();
            if (toolbarInstantiated)
            {
                TeaHouseItem teaHouseItem = (TeaHouseItem)Item;
                Fill(teaHouseItem.TeaHouseType.Name);
                // Runs only when the base reports that the toolbar was built; otherwise nothing is
                // filled.
                Update();
                TutorialHandle();
            }
            return toolbarInstantiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            _view.Button.onClick.Add(new EventDelegate(delegate ()
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // Each click flips the armed state. An unarmed click only arms it, and an armed
                // click clears the flag before boosting, so the next click starts over.
                if (_view.Button.IsConfirmationActive)
                {
                    _view.Button.IsConfirmationActive = false;
                    TeaHouseItem teahouse = (TeaHouseItem)Item;
                    teahouse.BoostRestoring();
                    Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
                }
                else
                {
                    _view.Button.IsConfirmationActive = true;
                }
            }));
        }

        void TutorialHandle()
        {
            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                _handle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                _handle.Instantiate();
                _handle.GameObject.transform.parent = GameObject.transform;
                _handle.SetPosition(_view.Button.transform.position);
                
                // Inserted at index 0, so on the same click the tutorial goal event fires and the
                // hand is removed before the confirmation handler runs.
                _view.Button.onClick.Insert(0, new EventDelegate(() =>
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                    _handle.Destroy();
                }));
            }

        }

        protected override int GetTimeToFinish()
        {
            TeaHouseItem teaHouse = Item as TeaHouseItem;
            return teaHouse.TimeToFinishRestore;
        }

        protected override Int32 GetFullTime()
        {
            TeaHouseItem teaHouse = Item as TeaHouseItem;
            return teaHouse.TeaHouseType.RestoreTime;
        }

        protected override Boolean GetNeedToCheckConfirmationInUpdate()
        {
            return true;
        }

        protected override void ClearToolbar()
        {
            base.ClearToolbar();
            // The hand exists only after a tutorial-stage Instantiate, so it is destroyed only
            // when set.
            if (_handle != null)
            {
                _handle.Destroy();
            }
        }
    }
}
