/*
 * Runs a fortune-wheel dialog. It builds one sector per valid cell of the wheel item, spins by
 * button or by drag, pays with crystals or uses a free spin, animates the wheel to the sector the
 * item picked, and pays out that sector's prize on collect. A spin starts in TryToRotate, which
 * calls item.AskForReward. The item's RewardSelected event, subscribed in LinkEvents, runs
 * RewardSelectedSoWeCanRotateNow, which updates the spin counters and calls Rotate. When Rotate's
 * tween completes it shows the collect button, and CollectReward hands out the prize and resets
 * the item's reward with SetReward(-1). _rotatingNow guards against overlapping spins, and
 * _cachedLastRotateCost carries each spin's price to the analytics event. Instantiate fills the
 * view through Update, Fill and FillDialog before LinkEvents, and ClearDialog undoes both.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Assets.Arch.Events;
using Assets.NGUIUtils;
using Assets.Common;
using Assets.Arch.Interop.Timers;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// A second open of this dialog reuses the instance that is already open, as CreateDialog
    /// shows, so its state lives across repeated CreateDialog calls.
    /// </summary>
    public class WheelOfFortuneDialogController : DialogController
    {
        /// <summary>
        /// Update passes these same settings to Fill every time it refills the view.
        /// </summary>
        private DialogView.Settings _dialogSettings = new DialogView.Settings(true, false);
        /// <summary>
        /// Rotate adds this to the final wheel angle, so the chosen sector's angle plus the wheel's
        /// angle comes to 180 degrees at rest.
        /// </summary>
        private const int _rewardCoordinateOffset = 180;
        /// <summary>
        /// EndDragWheel writes this from the swipe and Rotate reads it. Button spins reuse the last
        /// drag's direction, which is clockwise before any drag.
        /// </summary>
        private bool _isClockwiseRotateDirrection = true;

        /// <summary>
        /// Instantiated under WheelParentForData once per valid cell in FillDialog, and destroyed
        /// again in ClearDialog.
        /// </summary>
        private GameObject _prefabForCellContent;
        /// <summary>
        /// Press and release on the wheel object bracket one drag gesture.
        /// </summary>
        private UIEventTrigger _wheelDragListener;
        /// <summary>
        /// World-space point captured on press and compared with the release point in EndDragWheel.
        /// </summary>
        private Vector3 _startDragPosition;
        private InputSource _inputController;
        /// <summary>
        /// The current spin tween. Rotate kills it before starting a new one, and ClearDialog
        /// completes it if a spin is still running.
        /// </summary>
        private Sequence _wheelRotatingSequence;
        /// <summary>
        /// Looping highlight tween, created on the first completed spin and reused for later spins
        /// until ClearDialog kills it and sets it to null.
        /// </summary>
        private Sequence _rewardCellEffectBlinkSequence;
        /// <summary>
        /// Handle of the one-second leaving-timer listener, removed before each re-registration and
        /// on clear.
        /// </summary>
        private TimerListener _leavingTimerUpdate;
        /// <summary>
        /// Created anew by FillDialog and destroyed in ClearDialog. Button handlers and Rotate play
        /// its animations.
        /// </summary>
        private CharacterBaseController _characterController;

        /// <summary>
        /// Set in TryToRotate and cleared when the spin tween completes, on a failed or deferred
        /// payment, or in ClearDialog. While it is true, further spin requests are ignored.
        /// </summary>
        private bool _rotatingNow;
        /// <summary>
        /// Price of the last spin in crystals. A Count of 0 marks a free spin, and the analytics
        /// calls read that as spendFreeSpin.
        /// </summary>
        private Requirement _cachedLastRotateCost;
        /// <summary>
        /// Hint hand shown over the paid-spin button after a drag spin with no free spins left.
        /// </summary>
        private TouchingHandleStatic _payForRotateHandle;


        /// <summary>
        /// Private so that instances come only through CreateDialog. The dialog and sector prefabs
        /// are loaded by resource name here.
        /// </summary>
        private WheelOfFortuneDialogController(WheelOfFortuneItem item) : base(item.AsDialogItem(), Toolbox.Instance.UserInterfacesManagerController)
		{            
            Prefab = Resources.Load<GameObject>("ViewFortuneWheelDialog");
            _prefabForCellContent = Resources.Load<GameObject>("WheelOfFortuneRewardSector");
            
            // Drag handlers read the touch position from this source on press and on release.
            _inputController = new TouchInputSource();
        }

        /// <summary>
        /// Degrees per sector, negative so sectors run clockwise. With 8 cells this is -45, so
        /// sector i sits at -45*i degrees.
        /// </summary>
        private float _oneCellOffset
        {
            get
            {
                WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
                return -360f / item.Cells.Count;
            }
        }

        /// <summary>
        /// Yields the base view cast to the wheel view, or null when the view is of another type.
        /// </summary>
        private WheelOfFortuneDialogView _view
        {
            get
            {
                if ((_uniView as WheelOfFortuneDialogView) != null)
                    return _uniView as WheelOfFortuneDialogView;
                return null;
            }
        }

        /// <summary>
        /// Returns the dialog that is already open, ignoring the passed item, or builds a new one.
        /// The caller still has to call Instantiate.
        /// </summary>
        public static WheelOfFortuneDialogController CreateDialog(WheelOfFortuneItem item)
        {
            WheelOfFortuneDialogController dialog = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(WheelOfFortuneDialogController)))
            {
                dialog = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(WheelOfFortuneDialogController)) as WheelOfFortuneDialogController;
            }
            else
                dialog = new WheelOfFortuneDialogController(item);
            return dialog;
        }

        /// <summary>
        /// Update runs before LinkEvents because the handlers linked there use the view and the
        /// character controller that FillDialog creates. Block then applies the item's current
        /// block state to the spin buttons.
        /// </summary>
        public override bool Instantiate()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            var instanced = base.Instantiate();
            if (instanced)
            {
                Update();
                LinkEvents();
                Block(item.IsBlocked);
            }
            return instanced;
        }

        public override void LinkEvents()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;

            // The item can close the dialog, announce a selected reward, and block or unblock
            // spinning through these events. UnLinkEvents removes the same three.
            item.ForceClosingDialog += (Item as DialogItem).Close;
            item.RewardSelected += RewardSelectedSoWeCanRotateNow;
            item.Block += Block;

            // A press followed by a release on the wheel forms one drag. EndDragWheel turns the
            // swipe into a direction and a spin.
            _wheelDragListener = _view.WheelObjectToRotate.GetComponent<UIEventTrigger>();
            _wheelDragListener.onPress.Add(new EventDelegate(() => StartDragWheel()));
            _wheelDragListener.onRelease.Add(new EventDelegate(() => EndDragWheel()));
            _view.CollectRewardButton.onClick.Add(new EventDelegate(() => CollectReward()));

            // The first tap on the paid button only swaps it for the accept button as a
            // confirmation step. It also collects a prize left on a stopped wheel and removes the
            // hint hand.
            _view.RotateForPaymentButton.onClick.Add(new EventDelegate(() =>
            {
                _view.RotateForPaymentAcceptButton.gameObject.SetActive(true);
                _view.RotateForPaymentButton.gameObject.SetActive(false);
                if (!_rotatingNow && item.CellWithReward != null)
                    CollectReward();
                RemovePayForRotateHandle();
                _characterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Happy]);
            }));

            // The confirmed tap spins with rotatedManually false, so TryToRotate charges crystals
            // instead of showing the hint again.
            _view.RotateForPaymentAcceptButton.onClick.Add(new EventDelegate(() =>
            {
                RemovePayForRotateHandle();
                TryToRotate();
            }));
            _view.RotateForFreeButton.onClick.Add(new EventDelegate(() => TryToRotate()));

            // On the first visit, a two-line talk is queued to open after this dialog closes.
            var needToPerformFirstVisitStoryTalk = !Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel;
            if (needToPerformFirstVisitStoryTalk)
            {
                AddCloseCallback(() =>
                {
                    var talks = new List<TalkItem>
                    {
                        new TalkItem(new TalkItem_Proto
                        {
                            IdCharacters = new List<int>{7, 5},
                            Phrase = "Text_fortune_wheel_first_visit_5",
                            Emotion = CharacterEmotion.Happy,
                            IndexActiveCharacter = 0
                        }),
                        new TalkItem(new TalkItem_Proto
                        {
                            IdCharacters = new List<int>{7, 5},
                            Phrase = "Text_fortune_wheel_first_visit_6",
                            Emotion = CharacterEmotion.Happy,
                            IndexActiveCharacter = 1
                        })
                    };
                    var talkDialog = TalkController.CreateDialog(new TalkDialogItem(talks));
                    talkDialog.Instantiate();
                });
            }

            base.LinkEvents();
        }

        /// <summary>
        /// Pays out the stored prize in one of three ways, chosen by the cell subtype. Requirement
        /// cells drop their reward. Arrow cells add a free spin. Star cells add a jackpot star and
        /// drop its coins. Button visibility is reset first, and nothing else happens when no prize
        /// is pending.
        /// </summary>
        private void CollectReward()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;

            _view.RotateButtons.SetActive(true);
            _view.CollectRewardButton.gameObject.SetActive(false);
            _view.CellRewardEffect.gameObject.SetActive(false);
            if (item.CellWithReward != null)
            {
                if (item.CellWithReward.CellType.Subtype == WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_REQUIREMENT)
                {
                    // The star count resets only in the completion callback, so the jackpot view
                    // changes once the drop finishes.
                    Toolbox.Instance.RequirementsManager.DropAndCollect(item.CellWithReward.Reward, _view.CollectRewardButton.transform.position, false, () =>
                    {
                        item.CountOfStars = 0;
                        UpdateJackpotViewImmidiately();
                    });

                    var tolls = new List<Requirement>{_cachedLastRotateCost};
                    var rewards = new List<Requirement>{item.CellWithReward.Reward};
                    // The toll is the cached price of the spin, so a free spin reports a toll of 0
                    // together with spendFreeSpin.
                    SendRotateAnalytics(tolls, rewards, spendFreeSpin: _cachedLastRotateCost != null && _cachedLastRotateCost.Count == 0, gotFreeSpin: false, gotJackpot: false);
                }
                else
                {
                    Transform dropEndPosition = null;
                    Action actionOnDropEnd = null;

                    if (item.CellWithReward.CellType.Subtype == WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_ARROW)
                    {
                        // An arrow grants one free spin and clears the jackpot stars. The spin
                        // buttons stay hidden until the arrow icon lands on the free-spin button,
                        // and then SetRotateButtonState shows the free button.
                        item.CountOfFreeSpins++;
                        item.CountOfStars = 0;
                        UpdateJackpotViewImmidiately();
                        _view.RotateButtons.SetActive(false);
                        dropEndPosition = _view.RotateForFreeButton.transform;
                        actionOnDropEnd = () =>
                        {
                            _view.RotateButtons.SetActive(true);
                            SetRotateButtonState();
                        };

                        var toll = new List<Requirement>{_cachedLastRotateCost};
                        SendRotateAnalytics(toll, null, spendFreeSpin: _cachedLastRotateCost != null && _cachedLastRotateCost.Count == 0, gotFreeSpin: true, gotJackpot: false);
                    }
                    else if (item.CellWithReward.CellType.Subtype == WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_STAR)
                    {
                        // Stars are capped at 3. For example, 2 becomes 3, and 3 stays 3.
                        item.CountOfStars = item.CountOfStars + 1 > 3 ? 3 : item.CountOfStars + 1;
                        // Both objects are looked up after the increment, so they belong to the
                        // new star count. The coin drop start point is captured now for use in the
                        // landing callback.
                        Vector3 jackpotCoinsDropPosition = GetCurrentJackpotObject(false).transform.position;
                        dropEndPosition = GetCurrentJackpotObject(true).transform;
                        actionOnDropEnd = () =>
                        {
                            // The star appears, and its coins are paid and reported, only when the
                            // star icon lands.
                            UpdateJackpotViewImmidiately();
                            int count = item.GetCountOfMoneyForStar(item.CountOfStars);
                            var req = new Requirement(new Requirement_Proto
                            {
                                Type = RequirementType.RESOURCE,
                                Element = Toolbox.Instance.AdminData.ResourceTypes.CoinsType.Id,
                                Count = count
                            });
                            Toolbox.Instance.RequirementsManager.DropAndCollect(req, jackpotCoinsDropPosition, false, null);

                            var toll = new List<Requirement>{_cachedLastRotateCost};
                            var rewards = new List<Requirement>{req};
                            SendRotateAnalytics(toll, rewards, spendFreeSpin: _cachedLastRotateCost != null && _cachedLastRotateCost.Count == 0, gotFreeSpin: false, gotJackpot: true);
                        };
                    }

                    // Stays null for a subtype other than arrow or star, in which case no icon is
                    // dropped.
                    if (dropEndPosition != null)
                    {
                        RequirementDropController comp = Toolbox.Instance.RequirementsManager.CreateDroppingController(_view.CollectRewardButton.transform.position, false);
                        comp.Fill(GetSpriteForCellReward(item.CellWithReward), null);
                        comp.DropComponent.BeginDropping(dropEndPosition, 0f, actionOnDropEnd);
                    }
                }

                // Runs for every subtype once the payout has been started, then the character
                // returns to its idle fan animation and its phrase is hidden.
                item.SetReward(-1);
                _characterController.PlayAnimation(CharacterType.SpecialAnimationActions[CharacterSpecialAnimationType.ArgaliStandWithFan]);
                _view.CharacterPhrase.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows exactly the one star object that matches the count, or none when the count is 0 or
        /// above 3.
        /// </summary>
        private void UpdateJackpotViewImmidiately()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            _view.Jackpot1Star.SetActive(item.CountOfStars == 1);
            _view.Jackpot2Star.SetActive(item.CountOfStars == 2);
            _view.Jackpot3Star.SetActive(item.CountOfStars == 3);
        }

        /// <summary>
        /// When chooseEffects is true this returns the star effect object, and otherwise the
        /// matching reward label. It returns null for any count outside 1 to 3.
        /// </summary>
        private GameObject GetCurrentJackpotObject(bool chooseEffects)
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            GameObject gameObject = null;

            switch(item.CountOfStars)
            {
                case 1:
                    gameObject = chooseEffects ? _view.Jackpot1Star : _view.Jackpot1StarRewardLabel.gameObject;
                    break;
                case 2:
                    gameObject = chooseEffects ? _view.Jackpot2Star : _view.Jackpot2StarRewardLabel.gameObject;
                    break;
                case 3:
                    gameObject = chooseEffects ? _view.Jackpot3Star : _view.Jackpot3StarRewardLabel.gameObject;
                    break;
            }
            return gameObject;
        }

        /// <summary>
        /// Builds one list of signed resource deltas, with tolls negative and rewards positive, and
        /// reduces it through AnalyticManager to currency deltas and summary strings. For example,
        /// a toll of 3 crystals and a reward of 100 coins give (name, -3) and (name, 100).
        /// </summary>
        private void SendRotateAnalytics(List<Requirement> toll, List<Requirement> reward, bool spendFreeSpin, bool gotFreeSpin, bool gotJackpot)
        {
            int hardCurrencyDelta;
            int softCurrencyDelta;
            var deltaResourceList = new List<KeyValuePair<string, int>>();
            if (toll != null)
            {
                for (var i = 0; i < toll.Count; i++)
                {
                    var resource = toll[i];
                    deltaResourceList.Add(new KeyValuePair<string, int>(resource.GetName(), -resource.Count));
                }
            }
            if (reward != null)
            {
                for (var i = 0; i < reward.Count; i++)
                {
                    var resource = reward[i];
                    deltaResourceList.Add(new KeyValuePair<string, int>(resource.GetName(), resource.Count));
                }   
            }
            var deltaResources = AnalyticManager.GetDeltaResources(deltaResourceList, out hardCurrencyDelta, out softCurrencyDelta);

            // Spin markers are appended after the resource summary. The summary is sent as null
            // when the list is empty.
            var deltaResourcesList = deltaResources != null ? deltaResources.ToList(): new List<string>();
            if (spendFreeSpin) deltaResourcesList.Add("-1 FreeSpin");
            if (gotFreeSpin) deltaResourcesList.Add("+1 FreeSpin");
            if (gotJackpot) deltaResourcesList.Add("+1 Jackpot Star");

            AnalyticManager.SendEvent
            (
                AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.WheelOfFortuneAction.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.WheelOfFortuneRotated),
                new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDelta),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDelta),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResourcesList.Count > 0? deltaResourcesList.ToArray(): null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Wheel of Fortune")
            );
        }

        /// <summary>
        /// The title key is set from the item's type name before FillDialog rebuilds the rest of
        /// the view.
        /// </summary>
        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            _view.TitleView.Title.SetKey(item.Type.Name);
            FillDialog();
        }

        /// <summary>
        /// Rebuilds the view from the item: it resets the buttons, creates and shows the character,
        /// adds the sectors, fills the jackpot labels and the spin button, and sets up the leaving
        /// timer. Update calls it through Fill, and each call creates a new character controller.
        /// </summary>
        public void FillDialog()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            _view.RotateButtons.SetActive(true);
            _view.CollectRewardButton.gameObject.SetActive(false);
            _view.CollectRewardButton.gameObject.SetActive(false);
            _view.CellRewardEffect.gameObject.SetActive(false);
            _characterController = item.Type.OwnerCharacter.Create().CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs);
            _characterController.Instantiate();
            _characterController.PlayAnimation(CharacterType.SpecialAnimationActions[CharacterSpecialAnimationType.ArgaliStandWithFan]);
            _view.CharacterTexture.gameObject.SetActive(true);
            _view.CharacterTexture.mainTexture = _characterController.AsTexture();


            int countOfCells = item.Cells.Count;
            for(int i = 0; i < countOfCells; i++)
            {
                WheelOfFortuneCellItem cellItem = item.Cells[i];
                // A cell is drawn only if it has a reward or is not a requirement cell. Invalid
                // cells are logged and skipped. Angles use the index i, so a skipped cell leaves
                // its slot empty rather than shifting the other cells.
                if (cellItem.Reward != null || cellItem.CellType.Subtype != WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_REQUIREMENT)
                {
                    GameObject cellGameObject = NGUITools.AddChild(_view.WheelParentForData, _prefabForCellContent);
                    // For example, with 8 cells, cell 3 is placed at -135 degrees.
                    cellGameObject.transform.localEulerAngles = new Vector3(0f, 0f, _oneCellOffset * i);

                    string spriteName = GetSpriteForCellReward(cellItem);
                    var dialogCellView = cellGameObject.GetComponent<WheelOfFortuneDialogCellView>();
                    dialogCellView.ContentSprite.SetSprite(GetSpriteForCellReward(cellItem));
                }
                else
                    SystemInformationController.Debug($"Wheel of Fortune cell #{i} is not valid!");
            }

            UpdateJackpotViewImmidiately();
            // Each label shows the coin payout for reaching 1, 2 or 3 stars.
            _view.Jackpot1StarRewardLabel.text = item.GetCountOfMoneyForStar(1).ToString();
            _view.Jackpot2StarRewardLabel.text = item.GetCountOfMoneyForStar(2).ToString();
            _view.Jackpot3StarRewardLabel.text = item.GetCountOfMoneyForStar(3).ToString();

            SetRotateButtonState();
            ShowHideLeavingTimer();

            // On the first visit the view is blocked until the dialog item's goal runs.
            // RewardSelectedSoWeCanRotateNow executes that goal, which sets the visited flag and
            // unblocks the view.
            if (!Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel)
            {
                _view.Block(true);
                var wheelDialogItem = Item as WheelOfFortuneDialogItem;
                wheelDialogItem.SetGoal(() =>
                {
                    Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel = true;
                    _view.Block(false);
                });
            }
        }

        /// <summary>
        /// Shows the free button while free spins remain. Otherwise it shows the paid button,
        /// priced at the number of used attempts plus one. For example, 2 used attempts show 3, the
        /// same toll that TryToRotate charges.
        /// </summary>
        private void SetRotateButtonState()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;

            if (item.CountOfFreeSpins > 0)
            {
                _view.RotateForFreeButton.gameObject.SetActive(true);
                _view.RotateForPaymentButton.gameObject.SetActive(false);
            }
            else
            {
                _view.RotateForFreeButton.gameObject.SetActive(false);
                _view.RotateForPaymentButton.gameObject.SetActive(true);
                _view.CostOfRotateLabel.text = (item.CountOfRollAttemtsUsed + 1).ToString();
            }

            // Hiding the accept button cancels any pending paid-spin confirmation.
            _view.RotateForPaymentAcceptButton.gameObject.SetActive(false);

            if (!Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel)
            {
                _view.CharacterPhrase.SetKey("Text_fortune_wheel_first_visit_4");
                _view.CharacterPhrase.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                // Random.Range with int bounds excludes the upper bound, so this picks a key from
                // 1 to 6. The phrase stays hidden until a spin completes.
                var phrase = "Text_lucky_" + UnityEngine.Random.Range(1, 7);
                _view.CharacterPhrase.SetKey(phrase);
                _view.CharacterPhrase.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Removes the item event subscriptions and the four button click lists added in
        /// LinkEvents, then calls the base unlink.
        /// </summary>
        public override void UnLinkEvents()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            item.ForceClosingDialog -= (Item as DialogItem).Close;

            item.RewardSelected -= RewardSelectedSoWeCanRotateNow;
            item.Block -= Block;
            _view.CollectRewardButton.onClick.Clear();
            _view.RotateForPaymentButton.onClick.Clear();
            _view.RotateForPaymentAcceptButton.onClick.Clear();
            _view.RotateForFreeButton.onClick.Clear();

            base.UnLinkEvents();
        }

        /// <summary>
        /// After the refill, the item's block state is applied again to the spin buttons.
        /// </summary>
        public override void Update()
        {
            base.Update();
            Fill(_dialogSettings);
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            Block(item.IsBlocked);
        }

        protected override void ClearDialog()
        {
            // Kill(true) completes a running spin before it is killed, so the wheel reaches its
            // end angle and the completion callback runs. The pending prize is then collected
            // below, and a dialog closed mid-spin still pays out.
            if (_wheelRotatingSequence != null && _rotatingNow)
                _wheelRotatingSequence.Kill(true);

            if (_rewardCellEffectBlinkSequence != null)
            {
                _rewardCellEffectBlinkSequence.Kill();
                _rewardCellEffectBlinkSequence = null;
            }

            TimerDispatcher.Instance.RemoveListener(_leavingTimerUpdate);
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            if (item.CellWithReward != null)
                CollectReward();

            // The sector children are destroyed so that the next FillDialog does not stack a
            // second set.
            var mGameObject = _view.WheelParentForData.GetChildren();
            for (var i = 0; i < mGameObject.Count; i++)
                NGUITools.Destroy(mGameObject[i]);

            RemovePayForRotateHandle();

            if (_characterController != null)
            {
                _view.CharacterTexture.gameObject.SetActive(false);
                _view.CharacterTexture.mainTexture = null;
                _characterController.Destroy();
            }

            _rotatingNow = false;
            base.ClearDialog();
        }

        private void StartDragWheel()
        {
            // The press position is stored in world space so that it can be compared with the
            // release point.
            _startDragPosition = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition().ToVector3());
        }

        private void EndDragWheel()
        {
            Vector3 endPosition = Toolbox.Instance.UserInterfacesManagerController.UICamera.ScreenToWorldPoint(_inputController.GetPushPosition());
            // A zero-length drag normalizes to zero and is ignored, so a plain tap on the wheel
            // does not spin it.
            Vector2 direction = (endPosition - _startDragPosition).ToVector2().normalized;
            if (direction != Vector2.zero)
            {
                bool dir = true;
                // A diagonal swipe is clockwise when x*y is positive, meaning up-right or
                // down-left. For example, (0.6, 0.8) gives -0.48, which is clockwise. A purely
                // horizontal swipe is clockwise when it goes left, and a purely vertical one when
                // it goes down.
                if (direction.x != 0f && direction.y != 0f)
                    dir = -direction.x * direction.y < 0f;
                else if (direction.y == 0f)
                    dir = direction.x < 0f;
                else if (direction.x == 0f)
                    dir = direction.y < 0f;

                _isClockwiseRotateDirrection = dir;
                TryToRotate(true);
            }
        }

        /// <summary>
        /// Starts a spin unless one is running or the item is blocked. A pending prize is collected
        /// first. Free spins go straight to AskForReward, and spin counters change only later in
        /// RewardSelectedSoWeCanRotateNow.
        /// </summary>
        private void TryToRotate(bool rotatedManually = false)
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            if (!_rotatingNow && !item.IsBlocked)
            {
                _rotatingNow = true;
                if (item.CellWithReward != null)
                    CollectReward();

                Action actionIfSpendSuccess = () =>
                {
                    item.AskForReward();
                };

                if (item.CountOfFreeSpins > 0)
                {
                    actionIfSpendSuccess();
                }
                else
                {
                    // A drag spin without free spins is never charged. The flag is released and
                    // the hint hand points to the paid button instead.
                    if (rotatedManually)
                    {
                        _rotatingNow = false;
                        AddPayForRotateHandle();
                    }
                    else
                    {
                        // The price grows with use: attempts used plus one crystals.
                        Requirement toll = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, item.CountOfRollAttemtsUsed + 1);
                        // Without enough crystals the flag is released first, so the retry in the
                        // final callback below can enter TryToRotate again.
                        if (!Toolbox.Instance.RequirementsManager.Has(toll))
                        {
                            _rotatingNow = false;
                        }
                        // The success callback asks the item for a reward. The final callback
                        // opens the item's dialog and then calls TryToRotate again.
                        Toolbox.Instance.RequirementsManager.Spend(toll, null, actionIfSpendSuccess, () =>
                        {
                            item.OpenDialog();
                            TryToRotate();
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Computes the end angle as whole turns in the spin direction, then the chosen sector's
        /// slot, then the 180 degree offset. With 8 cells and index 3, clockwise gives -1800 - 225
        /// + 180 = -1845. Counter-clockwise gives 1800 + 135 + 180 = 2115. Both come to 315 degrees
        /// modulo 360.
        /// </summary>
        private void Rotate(int countOfRounds = 5, float timeToRotate = 6f)
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            int rotateDir = _isClockwiseRotateDirrection ? -1 : 1;
            float posOfPrize = _oneCellOffset * item.IndexOfSelectedReward;
            float posOfEnd = _isClockwiseRotateDirrection ? -360f - posOfPrize : -posOfPrize;
            Vector3 rotationEndVector3 = new Vector3(0f, 0f, (countOfRounds * 360 * rotateDir) + posOfEnd + _rewardCoordinateOffset);
            if (_wheelRotatingSequence != null)
                _wheelRotatingSequence.Kill();

            // Refreshes the price label for the next spin before the buttons are hidden, because
            // the attempt count has already been incremented.
            SetRotateButtonState();
            _view.RotateButtons.SetActive(false);
            _view.RotateForFreeButton.EnableButton(false);
            _view.RotateForPaymentButton.EnableButton(false);
            _characterController.PlayAnimation(CharacterType.SpecialAnimationActions[CharacterSpecialAnimationType.ArgaliStandWithFan]);
            _view.CharacterPhrase.transform.parent.gameObject.SetActive(false);

            // Euler angles are tweened as a Vector3 so that the several full turns in the target
            // are animated, which a direct rotation target would collapse.
            _wheelRotatingSequence = DOTween.Sequence().Append
            (
                DOTween.To
                    (
                        () => _view.WheelObjectToRotate.transform.localEulerAngles,
                        x => _view.WheelObjectToRotate.transform.localEulerAngles = x,
                        rotationEndVector3,
                        timeToRotate
                    ).SetEase(_view.WheelRotationEasing).OnComplete(()=> 
            {
                // On stop, the collect button takes the prize icon in every sprite state. Its
                // atlas is looked up by sprite name so that icons from any atlas display.
                _rotatingNow = false;
                _view.CollectRewardButton.gameObject.SetActive(true);
                _view.CellRewardEffect.gameObject.SetActive(true);
                string prizeIcon = GetSpriteForCellReward(item.CellWithReward);

                _view.CollectRewardButton.normalSprite = prizeIcon;
                _view.CollectRewardButton.normalSprite = prizeIcon;
                _view.CollectRewardButton.pressedSprite = prizeIcon;
                _view.CollectRewardButton.disabledSprite = prizeIcon;
                var prizeSprite = _view.CollectRewardButton.GetComponent<UISprite>();
                prizeSprite.spriteName = prizeIcon;
                prizeSprite.atlas = Toolbox.Instance.FindNGUIAtlas(prizeIcon);
                

                // Fades the highlight to BlockedColor and back, taking 1 second each way.
                // SetLoops(-1) repeats it until the tween is killed.
                if (_rewardCellEffectBlinkSequence == null)
                {
                    _rewardCellEffectBlinkSequence = DOTween.Sequence().Append
                        (
                            DOTween.To
                                (
                                    () => _view.CellRewardEffect.color,
                                    x => _view.CellRewardEffect.color = x,
                                    UnityColorExt.BlockedColor,
                                    1f
                                ).SetEase(Ease.Linear)
                        );
                    _rewardCellEffectBlinkSequence.Append
                        (
                            DOTween.To
                                (
                                    () => _view.CellRewardEffect.color,
                                    x => _view.CellRewardEffect.color = x,
                                    Color.white,
                                    1f
                                ).SetEase(Ease.Linear)
                        );
                    _rewardCellEffectBlinkSequence.SetLoops(-1);
                }
                
                SetRotateButtonState();
                _view.RotateForFreeButton.EnableButton(true);
                _view.RotateForPaymentButton.EnableButton(true);
                _characterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Happy]);
                _view.CharacterPhrase.transform.parent.gameObject.SetActive(true);
            })
            );
        }

        /// <summary>
        /// Runs when the item reports a chosen reward. It charges the spin to the free-spin count
        /// or to the attempt count and caches the price. It then starts the animation and, on a
        /// first visit, runs the first-visit goal.
        /// </summary>
        private void RewardSelectedSoWeCanRotateNow()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            ShowHideLeavingTimer();
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Roulette");
            int countOfRollAttempts = 0;
            if (item.CountOfFreeSpins > 0)
            {
                // A free spin consumes one free spin and marks the everyday free spin as spent.
                // Its cached cost stays 0.
                item.CountOfFreeSpins--;
                if (!item.EverydayFreeSpinSpent)
                {
                    item.EverydayFreeSpinSpent = true;
                }
            }
            else
            {
                // A paid spin increments the used attempts, and the new count becomes the cached
                // price. For example, 2 used becomes 3, matching the 3 crystals that TryToRotate
                // charged.
                countOfRollAttempts = ++item.CountOfRollAttemtsUsed;
            }
            _cachedLastRotateCost = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, countOfRollAttempts);
            Rotate();

            var wheelDialogItem = Item as WheelOfFortuneDialogItem;
            var needToPerformFirstVisitStoryGoal = !Toolbox.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedFortuneWheel;
            if (needToPerformFirstVisitStoryGoal && wheelDialogItem.HasGoal)
                wheelDialogItem.ExecuteGoal();
        }

        /// <summary>
        /// Requirement cells take their reward's UI prefab name, so their reward must not be null.
        /// The arrow and star cells use fixed sprite names, and any other subtype yields null.
        /// </summary>
        private string GetSpriteForCellReward(WheelOfFortuneCellItem cellItem)
        {
            string icon = null;
            switch (cellItem.CellType.Subtype)
            {
                case WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_REQUIREMENT:     icon = cellItem.Reward.GetPrefabForUIName(); break;
                case WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_ARROW:   icon = "Arrow_fortune"; break;
                case WheelOfFortuneCellSubtype.WHEEL_OF_FORTUNE_CELL_STAR:icon = "Star"; break;
            }
            return icon;
        }

        private void ShowHideLeavingTimer()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            TimerDispatcher.Instance.RemoveListener(_leavingTimerUpdate);
            // The timer shows during cooldown while the time since use is within the stay window.
            // For example, with TimeBetweenUse 3600 and 3000 remaining, 600 have passed, so a stay
            // of 900 shows it. The old listener is removed first so that ticks never double up.
            if (item.TimeBeforeNextFreeUsage > 0 && item.Type.TimeBetweenUse - item.TimeBeforeNextFreeUsage <= item.Type.TimeStayAfterUse)
            {
                _view.Timer.SetActive(true);
                UpdateLeavingTimer();
            }
            else
                _view.Timer.SetActive(false);
        }

        private void UpdateLeavingTimer()
        {
            WheelOfFortuneItem item = (Item as WheelOfFortuneDialogItem).WheelOfFotuneItem;
            // The label shows what remains of the stay window, counted from the start of the
            // cooldown.
            _view.TimeToLeaveLabel.text = TimeUtils.FormatTime(TimeUtils.CalculateTimeToFinish(item.StartTimeBetweenUse, item.Type.TimeStayAfterUse));
            // While still inside the window, the method registers itself again with the dispatcher
            // at 1.0 and keeps the handle so that ShowHideLeavingTimer and ClearDialog can remove
            // it.
            if (item.TimeBeforeNextFreeUsage > 0 && item.Type.TimeBetweenUse - item.TimeBeforeNextFreeUsage < item.Type.TimeStayAfterUse)
                _leavingTimerUpdate = TimerDispatcher.Instance.AddListner(1.0, UpdateLeavingTimer);
        }

        private void RemovePayForRotateHandle()
        {
            // The field is not reset to null, so the GameObject check is what stops a second
            // destroy on repeated calls.
            if (_payForRotateHandle != null && _payForRotateHandle.GameObject != null)
                _payForRotateHandle.Destroy();
        }

        /// <summary>
        /// Any earlier hand is removed first, so only one shows. The new hand is parented to the
        /// dialog and placed over the paid-spin button.
        /// </summary>
        private void AddPayForRotateHandle()
        {
            RemovePayForRotateHandle();
            _payForRotateHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom);
            _payForRotateHandle.Instantiate();
            _payForRotateHandle.GameObject.transform.parent = GameObject.transform;
            _payForRotateHandle.SetPosition(_view.RotateForPaymentButton.gameObject.transform.position);
        }

        /// <summary>
        /// Turns off only the three spin buttons. Collect and drag input are not affected here,
        /// although TryToRotate also checks IsBlocked.
        /// </summary>
        private void Block(bool shouldBeBlocked)
        {
            _view.RotateForFreeButton.EnableButton(!shouldBeBlocked);
            _view.RotateForPaymentAcceptButton.EnableButton(!shouldBeBlocked);
            _view.RotateForPaymentButton.EnableButton(!shouldBeBlocked);
        }
    }
}
