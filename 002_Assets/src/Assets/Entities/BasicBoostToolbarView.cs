/*
 * Inspector references for the boost toolbar: title, countdown label, progress slider and
 * confirm/cost button.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class BasicBoostToolbarView : ToolbarView
    {
        #region Components

        public UILocalize TitleLocalization;

        public UILabel TimerLabel;
        public UISlider ProgressTimerSlider;

        public ButtonWithConfirmationAndCost Button;

        #endregion
    }
}
