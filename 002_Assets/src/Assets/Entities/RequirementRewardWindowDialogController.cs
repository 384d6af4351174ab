/*
 * Runs the reward window, in which the player taps a bag, present box or Tarsi chest to release a
 * row of reward cells and then presses a collect button. Instantiate fills the view and links
 * events. Tapping the container starts the ShowRewards coroutine, which reveals the cells one at a
 * time and finally shows the collect button. Collecting runs the item's goal, which drops each
 * reward from its cell, calls the callback and closes the window. Until a cell is revealed, Update
 * reschedules itself every three seconds to shake the container, and during a tutorial stage the
 * collect button can stay disabled until the stage switches.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.GUIUtils;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class RequirementRewardWindowDialogController : DialogController
    {
        private GameObject _rewardCellPrefab;
        private GameObject _rewardTarsiChestPrefab;
        private GameObject _rewardBoxPresentPrefab;
        private GameObject _rewardBagPrefab;

        private RequirementRewardWindowView _view;
        private RequirementRewardDropBagBaseView _dropBagObject;
        /// <summary>
        /// Index of the next cell to reveal; zero means nothing has been revealed yet, which drives
        /// the idle shake loop and the first-tap opening animation.
        /// </summary>
        private int _indexOfAlreadyGivenReward;
        private List<RequirementRewardGridView> _rewardViews;
        private TimerListener _updateTimer;

        /// <summary>
        /// Private, so callers must go through CreateDialog.
        /// </summary>
        private RequirementRewardWindowDialogController(RequirementRewardWindowDialogItem dialogItem, Controller parent)
            : base(dialogItem, parent)
        {
            Prefab = Resources.Load<GameObject>("RequirementRewardWindow");
            _rewardCellPrefab = Resources.Load<GameObject>("RequirementRewardGridItem");
            _rewardTarsiChestPrefab = Resources.Load<GameObject>("TarsiChestView");
            _rewardBagPrefab = Resources.Load<GameObject>("RequirementRewardWindowBagView");
            _rewardBoxPresentPrefab = Resources.Load<GameObject>("RequirementRewardWindowBoxPresentView");
        }

        public static RequirementRewardWindowDialogController CreateDialog(RequirementRewardWindowDialogItem dialogItem, Controller parent)
        {
            RequirementRewardWindowDialogController dialogController = null;

            // Only one window is kept: if one is already open, it is reused and given the new item
            // instead of a second being created.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(RequirementRewardWindowDialogController)))
            {
                dialogController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(RequirementRewardWindowDialogController)) as RequirementRewardWindowDialogController;
                dialogController.Item = dialogItem;
            }
            else
            {
                dialogController = new RequirementRewardWindowDialogController(dialogItem, parent);
            }

            return dialogController;
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();

            if (result)
            {
                _view = GameObject.GetComponent<RequirementRewardWindowView>();
                // Reset so the idle shake in Update and the first-tap animation run again for the
                // new item.
                _indexOfAlreadyGivenReward = 0;

                FillDialog();
                LinkEvents();
            }

            return result;
        }

        private void FillDialog()
        {
            var dialogItem = Item as RequirementRewardWindowDialogItem;
            // A chest type takes priority, then a ceremony table shows the present box, and
            // otherwise the plain bag is used. Data is never null, because the item substitutes an
            // empty RewardsData.
            if (dialogItem.Data.TarsiChestType != null)
            {
                var prefab = NGUITools.AddChild(_view.ChestPivot.gameObject, _rewardTarsiChestPrefab);
                var chest = prefab.GetComponent<TarsiChestDialogView>();
                var data = dialogItem.Data.TarsiChestType;
                chest.Fill(data.SpriteBase, data.SpriteOpened, data.SpriteClosed);
                chest.SetState(TarsiChestDialogView.State.ClosedColledDown, true);
                _dropBagObject = chest;
            }
            else if (dialogItem.Data.Table != null)
            {
                var prefab = NGUITools.AddChild(_view.ChestPivot.gameObject, _rewardBoxPresentPrefab);
                var chest = prefab.GetComponent<RequirementRewardWindowBagView>();
                chest.Fill();
                chest.SetState(false, true);
                _dropBagObject = chest;
            }
            else
            {
                var prefab = NGUITools.AddChild(_view.ChestPivot.gameObject, _rewardBagPrefab);
                var bag = prefab.GetComponent<RequirementRewardWindowBagView>();
                bag.Fill();
                bag.SetState(false, true);
                _dropBagObject = bag;
            }

            _rewardViews = new List<RequirementRewardGridView>();
            // One cell per reward, in the same order as Rewards; the goal later pairs Rewards[i]
            // with _rewardViews[i].
            for (int i = 0; i < dialogItem.Rewards.Count; i++)
            {
                var requirement = dialogItem.Rewards[i];

                var prefab = NGUITools.AddChild(_view.RewardsGrid.gameObject, _rewardCellPrefab);
                var rewardView = prefab.GetComponent<RequirementRewardGridView>();
                rewardView.Icon.SetSprite(requirement.GetPrefabForUIName());
                rewardView.Count.text = requirement.Count.ToString();
                // The count badge is shown only when the count is above one.
                rewardView.CountObject.SetActive(requirement.Count > 1);
                _rewardViews.Add(rewardView);
            }
            // The grid is laid out before the cells are hidden, so ShowRewards can reveal each
            // cell in its laid-out place.
            _view.RewardsGrid.Reposition();
            for (int i = 0; i < _rewardViews.Count; i++)
                _rewardViews[i].gameObject.SetActive(false);

            _view.RewardPanelTranslateScript.SetState(DoTweenTranslate.State.MovedBackward);
            _view.ChestTranslateScript.SetState(DoTweenTranslate.State.MovedBackward);
            _view.HeaderTranslateScript.SetState(DoTweenTranslate.State.MovedBackward);

            _view.CollectRewardButton.gameObject.SetActive(false);
            _view.PressOnChestLabel.gameObject.SetActive(true);
            _view.ParticleScript.gameObject.SetActive(false);

            _view.ShowComingAnimation();

            // Starts the idle shake loop.
            Update();

            // While the tutorial is waiting for a stage to be confirmed, the collect button starts
            // disabled until TutorialUnblocking runs.
            Block(Toolbox.Instance.TutorialManager.WaitingForConfirmingSwitchStage);
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            var dialogItem = Item as RequirementRewardWindowDialogItem;

            // The background sprite is captured here so the open animation and the later reset
            // work on the same blackout.
            UISprite blackout = _background.GetComponent<UISprite>();
            _dropBagObject.Button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                if (_dropBagObject is TarsiChestDialogView)
                    (_dropBagObject as TarsiChestDialogView).SetState(TarsiChestDialogView.State.Opened, false);
                else if (_dropBagObject is RequirementRewardWindowBagView)
                    (_dropBagObject as RequirementRewardWindowBagView).SetState(true, false);

                _view.ParticleScript.gameObject.SetActive(true);
                _view.ParticleScript.ShowParticle();

                _view.StopComingAnimation();
                _view.ShowOpenAnimation(blackout);


                // The start-opening animation plays only while no reward has been revealed, which
                // is on the first tap.
                if (_indexOfAlreadyGivenReward == 0)
                    _dropBagObject.PlayStartOpeningAnimation();

                _dropBagObject.PlayShakeAnimation(null);

                _view.PressOnChestLabel.alpha = 0f;
                // The coroutine runs on the view's MonoBehaviour.
                _view.StartCoroutine(ShowRewards());
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Research_completed");
            }));

            // Block(true) runs first and disables the collect button so the goal cannot be
            // triggered twice; each reward then drops from the position of its own cell.
            dialogItem.SetGoal(() =>
            {
                Block(true);
                for (int i = 0; i < dialogItem.Rewards.Count; ++i)
                {
                    var requirement = dialogItem.Rewards[i];
                    var sourcePosition = _rewardViews[i].transform.position;

                    Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, sourcePosition, false);
                }

                if (dialogItem.Callback != null)
                    dialogItem.Callback();

                _view.ResetSetting(blackout);
                Close();
            });

            _view.CollectRewardButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // The button only runs the goal set above and does nothing if the item has no
                // goal.
                if (dialogItem.HasGoal)
                    dialogItem.ExecuteGoal();
            }));

            // Removed again in UnLinkEvents, so the tutorial event does not keep calling a closed
            // dialog.
            Toolbox.Instance.TutorialManager.StageSwitchedSuccessfully += TutorialUnblocking;
        }

        private void TutorialUnblocking()
        {
            Block(false);
        }

        /// <summary>
        /// Waits 0.2 s, reveals one reward every 0.5 s with each cell flying out from the
        /// container, then waits another 0.2 s and plays the closing animation, whose completion
        /// shows the collect button.
        /// </summary>
        private IEnumerator ShowRewards()
        {
            var dialogItem = Item as RequirementRewardWindowDialogItem;
            
            yield return new WaitForSeconds(0.2f);
            _indexOfAlreadyGivenReward = 0;
            while (_indexOfAlreadyGivenReward < dialogItem.Rewards.Count)
            {
                bool isLast = (_indexOfAlreadyGivenReward == dialogItem.Rewards.Count - 1);
                // Cells are styled in rows of four: indices 0, 4 and 8 get Left, indices 3 and 7
                // and the last index get Right, and the rest stay Middle only. With 6 rewards,
                // index 0 is Left, 3 is Right, 4 is Left and 5 is Right.
                bool isLeft = (_indexOfAlreadyGivenReward % 4 == 0);
                bool isRight = (_indexOfAlreadyGivenReward % 4 == 3) || isLast;

                if (_indexOfAlreadyGivenReward < dialogItem.Rewards.Count)
                {
                    RequirementRewardGridView rewardView = _rewardViews[_indexOfAlreadyGivenReward];
                    RequirementRewardGridView.Type cellFillType = RequirementRewardGridView.Type.Middle;
                    // When the flag is false, this ORs the value with itself and leaves it
                    // unchanged.
                    cellFillType |= isLeft ? RequirementRewardGridView.Type.Left : cellFillType;
                    cellFillType |= isRight ? RequirementRewardGridView.Type.Right : cellFillType;

                    rewardView.gameObject.SetActive(true);
                    rewardView.Show(_dropBagObject.transform.position, _indexOfAlreadyGivenReward, cellFillType);

                    yield return new WaitForSeconds(0.5f);
                    if (_dropBagObject is TarsiChestDialogView)
                        (_dropBagObject as TarsiChestDialogView).ShowOpenEffectAnimation();
                    else if (_dropBagObject is RequirementRewardWindowBagView)
                        (_dropBagObject as RequirementRewardWindowBagView).ShowOpenEffectAnimation();
                }


                // Moving past zero after the first cell also ends the idle shake loop in Update.
                _indexOfAlreadyGivenReward++;
            }

            yield return new WaitForSeconds(0.2f);
            _dropBagObject.PlayCompleteOpeningAnimation(new Action(() =>
            {
                _view.CollectRewardButton.gameObject.SetActive(true);
            }));
        }

        /// <summary>
        /// Shakes the container and sets a 3 s timer that calls this method again, but only while
        /// no reward has been revealed; once the index is past zero, the chain stops at its next
        /// tick. Any previous timer is removed first so only one is pending.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (_indexOfAlreadyGivenReward == 0)
            {
                _dropBagObject.PlayShakeAnimation(null);
                if (_updateTimer != null)
                    TimerDispatcher.Instance.RemoveListener(_updateTimer);
                _updateTimer = TimerDispatcher.Instance.AddListner(3.0, Update);
            }
        }

        /// <summary>
        /// Blocking disables the collect button, and unblocking enables it.
        /// </summary>
        public void Block(bool shouldBeBlocked)
        {
            var shouldBeEnabled = !shouldBeBlocked;
            _view.CollectRewardButton.EnableButton(shouldBeEnabled);
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            _view.CollectRewardButton.onClick.Clear();
            Toolbox.Instance.TutorialManager.StageSwitchedSuccessfully -= TutorialUnblocking;
        }

        protected override void ClearDialog()
        {
            base.ClearDialog();

            // Leaves the collect button enabled; FillDialog sets the tutorial block again on the
            // next fill.
            Block(false);
            // Stops the shake loop so it cannot fire on the destroyed container.
            if (_updateTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_updateTimer);
                _updateTimer = null;
            }
            NGUITools.Destroy(_dropBagObject.gameObject);
            // Destroys and removes every reward cell, leaving the list empty for the next fill.
            while (_rewardViews.Count > 0)
            {
                NGUITools.Destroy(_rewardViews[0].gameObject);
                _rewardViews.RemoveAt(0);
            }
        }
    }
}
