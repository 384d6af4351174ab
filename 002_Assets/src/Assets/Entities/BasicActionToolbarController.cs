/*
 * Abstract toolbar controller that loads the "BasicActionToolbar" prefab and positions it after a
 * successful instantiate, then links its events. Subclasses call Fill to show a title, a localized
 * action button, an optional timer, rows of costs and rows of rewards. Cost rows compare the owned
 * count with the needed count, and at most one reward row is shown when the reward is secret.
 * UnLinkEvents clears the button's click handlers. ClearToolbar destroys the spawned cost and
 * reward rows, so the next Fill starts from empty grids.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public abstract class BasicActionToolbarController : ToolbarController
    {
        #region Variables

        /// <summary>
        /// Localization key for the action button. The constructor sets it to "Buttons_restore",
        /// and subclasses can change it before Fill reads it.
        /// </summary>
        protected string _actionButtonText;

        #endregion

        #region Properties

        /// <summary>
        /// Uses an `as` cast, so this is null when _uniView is not a BasicActionToolbarView.
        /// </summary>
        protected BasicActionToolbarView _view { get { return _uniView as BasicActionToolbarView; } }

        #endregion

        protected BasicActionToolbarController(Item item, Controller parent) : base(item, parent)
        {
            #region Initializations

            Prefab = Resources.Load<GameObject>("BasicActionToolbar");
            _openInterfaceSoundName = string.Empty;

            _actionButtonText = "Buttons_restore";

            #endregion
        }

        public override bool Instantiate()
        {
            // Positioning and event linking only run when the base instantiate reports success.
            bool instantiate = base.Instantiate();

            if (instantiate)
            {
                SetPositionUsingPivotScripts();

                LinkEvents();
            }

            return instantiate;
        }

        protected void Fill(string titleKey, int timeForProcess, List<Requirement> cost, bool isRewardSecret, List<Requirement> rewards)
        {
            _view.TitleLabel.SetKey(titleKey);
            _view.ButtonLocalization.SetKey(_actionButtonText);

            // The timer object is hidden when timeForProcess is zero or negative, but its label
            // text is still formatted.
            _view.TimerObject.SetActive(timeForProcess > 0);
            _view.TimerLabel.text = TimeUtils.FormatTime(timeForProcess);

            #region Requirements

            if (cost != null)
            {
                for (int i = 0; i < cost.Count; i++)
                {
                    Requirement requirement = cost[i];

                    #region Visuals

                    GameObject requirementObject = NGUITools.AddChild(_view.RequirementsGrid.gameObject, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UniPrefabs.BasicToolbarRequirement);
                    // D2 formatting names the rows "00", "01", "02" and so on, so alphabetical
                    // order matches list order up to 99 rows.
                    requirementObject.name = i.ToString("D2");

                    BasicToolbarRequirementView requirementView = requirementObject.GetComponent<BasicToolbarRequirementView>();
                    requirementView.Fill(requirement.GetPrefabForUIName(), MonoSingleton<Toolbox>.Instance.RequirementsManager.CalculateOwnedCount(requirement, true), requirement.Count);

                    #endregion
                }
            }

            #endregion

            #region Rewards

            if (rewards != null)
            {
                // The condition reduces to "not secret, or i below 1". For example, three rewards
                // give three rows normally but only the first row when isRewardSecret is true.
                for (int i = 0; i < rewards.Count && (!isRewardSecret || (i < 1 && isRewardSecret)); i++)
                {
                    Requirement reward = rewards[i];

                    #region Visuals

                    GameObject rewardObject = NGUITools.AddChild(_view.RewardsGrid.gameObject, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UniPrefabs.BasicToolbarReward);
                    rewardObject.name = i.ToString("D2");

                    BasicToolbarRewardView rewardView = rewardObject.GetComponent<BasicToolbarRewardView>();
                    // The secret flag is passed through, so the reward view swaps in a placeholder
                    // icon and text.
                    rewardView.Fill(reward.GetPrefabForUIName(), reward.Count, isRewardSecret);

                    #endregion
                }
            }

            #endregion

            // Each section is hidden when its list is null or empty, and each grid is flagged to
            // lay out its children again.
            _view.RequirementsObject.SetActive(cost != null && cost.Count > 0);
            _view.RequirementsGrid.repositionNow = true;

            _view.RewardsObject.SetActive(rewards != null && rewards.Count > 0);
            _view.RewardsGrid.repositionNow = true;

            // The outer grid is repositioned last, after the inner sections have been shown or
            // hidden.
            _view.CommonGrid.repositionNow = true;
        }

        public override void UnLinkEvents()
        {
            #region Actions

            // Button handlers are removed before the base unlinks its own events.
            _view.Button.onClick.Clear();

            #endregion

            base.UnLinkEvents();
        }

        protected override void ClearToolbar()
        {
            base.ClearToolbar();

            // Children of both grids are gathered into one list, then destroyed one by one from
            // the front until the list is empty.
            List<GameObject> children = _view.RequirementsGrid.gameObject.GetChildren();
            children.AddRange(_view.RewardsGrid.gameObject.GetChildren());

            while (children.Count > 0)
            {
                NGUITools.Destroy(children[0]);
                children.RemoveAt(0);
            }
        }
    }
}
