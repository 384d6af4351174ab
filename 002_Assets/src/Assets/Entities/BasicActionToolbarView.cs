/*
 * Inspector references for the action toolbar. They cover a title, a timer, cost and reward
 * sections laid out inside a common grid, and the action button. BasicActionToolbarController.Fill
 * populates them.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class BasicActionToolbarView : ToolbarView
    {
        #region Components

        [Header("Common")]
        public UILocalize TitleLabel;

        [Header("Timer")]
        public GameObject TimerObject;
        public UILabel TimerLabel;

        [Header("Requirements&Rewards")]
        public UIGrid CommonGrid;
        /// <summary>
        /// Section roots that Fill shows or hides. The grids below receive the spawned rows.
        /// </summary>
        public GameObject RequirementsObject, RewardsObject;
        public UIGrid RequirementsGrid, RewardsGrid;

        [Header("Buttons")]
        public UILocalize ButtonLocalization;
        public UIButton Button;

        #endregion
    }
}
