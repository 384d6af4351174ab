/*
 * Describes a dialog as a model item: its background settings, an optional one-shot goal action,
 * and two events that tell listeners to close or refresh the dialog. SetGoal stores a goal,
 * ExecuteGoal runs it, and it is dropped after its first run or by ClearGoal. Close raises
 * CloseThisDialog only when a listener exists and no user interface controller is busy.
 */
using System;

using UnityEngine;

namespace Assets.Entities
{
    public class DialogItem : Arch.Mvc.Item
    {
        public bool NeedBackground = true;        
        public Background BackgroundType;

        public enum Background
        {
            GeneralBlack,
            GeneralWhite,
            GeneralTransparent,
            GeneralBlue
        }

        /// <summary>
        /// NeedBackground keeps its initializer value true and BackgroundType its enum default,
        /// GeneralBlack, so this matches the other constructor's defaults.
        /// </summary>
        public DialogItem(DialogType type)
        {
            DialogType = type;
        }

        public DialogItem(bool needBackground = true, Background backgroundType = Background.GeneralBlack)
        {
            NeedBackground = needBackground;
            BackgroundType = backgroundType;
        }

        public DialogType DialogType { get; set; }

        private Action _goal;
        public bool HasGoal { get { return _goal != null; } }

        #region Events
        public event Action<DialogItem> CloseThisDialog;
        public event Action ItemUpdating;
        #endregion

        #region Virtual methods
        /// <summary>
        /// Wraps the goal so it clears itself after running once; a null goal leaves any stored
        /// goal unchanged.
        /// </summary>
        public virtual void SetGoal(Action goal)
        {
            if (goal != null)
            {
                _goal = () =>
                {
                    goal();
                    _goal = null;
                };
            }
        }

        public void ExecuteGoal()
        {
            if (_goal != null)
                _goal();
            else
                SystemInformationController.Debug("Dialog item of type " + this.GetType() + " tries to execute goal, but it hasn't it");
        }

        public void ClearGoal()
        {
            _goal = null;
        }

        /// <summary>
        /// If a user interface controller is found and IsWaitingCompletingTask is true, the close
        /// request is dropped without notice.
        /// </summary>
        public virtual void Close()
        {
            var userInterfaceController = FindExistingController(this, typeof(Arch.Mvc.UserInterfaceController)) as Arch.Mvc.UserInterfaceController;
            if (
                // If user interface doesn't exist - close it without any checks
                (userInterfaceController == null) ||
                // Check that event already handled
                (userInterfaceController != null && !userInterfaceController.IsWaitingCompletingTask && CloseThisDialog != null))
            {
                if (CloseThisDialog != null)
                    CloseThisDialog(this);
            }
        }

        public virtual void Update()
        {
            if (ItemUpdating != null)
                ItemUpdating();
        }
        #endregion
    }
}
