/*
 * Drives the bonus-quest reward button on the kitchen dialog. SetView shows progress as points
 * over total and switches the complete state, which shows a rotating shine star and a pulsing
 * button. A click raises OnCollectButtonClicked only while the state is complete. Awake wires the
 * button, so it must run before any click can be handled.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using DG.Tweening;
using System;
using UnityEngine;

public class KitchenBonusView : MonoBehaviour
{
	#region Fields
    [SerializeField] private GameObject _shineStarGameObject;
    [SerializeField] private UIButton _rewardButton;
    /// <summary>
    /// Gates the click handler and is set only by SetCompleteState.
    /// </summary>
    bool _completeState = false;
    private EventDelegate _onCollectButtonClickedDelegate;

    [SerializeField] private UILabel _questProgressLabelState;

    #endregion

    #region Events

    public event Action OnCollectButtonClicked;

    #endregion

    #region Properties

    public UIButton RewardButton { get { return _rewardButton; } }

    #endregion
	
	#region Unity lifecycle

	private void Awake()
	{
        // Passes the button's onClick list, the cached delegate field and the handler to
        // KitchenDialogView's helper.
        KitchenDialogView.SetSingleButtonDelegate(_rewardButton.onClick, ref _onCollectButtonClickedDelegate,
            HandleOnCollectButtonClicked);
	}

    private void HandleOnCollectButtonClicked()
    {
        // Clicks do nothing while the quest is incomplete or when no one has subscribed.
        if (_completeState && OnCollectButtonClicked != null)
            OnCollectButtonClicked();
    }

    #endregion

    #region Public members

    public void SetView(KitchenBonusQuestItem bonusQuest)
    {
        // In friend mode the label and state are left unchanged.
        if (!MonoSingleton<Toolbox>.Instance.isFriendModeActive)
        {
            _questProgressLabelState.text = bonusQuest.Points.ToString() + "/" + bonusQuest.KitchenBonusQuestType.TotalPoints;
            // The quest is complete once points reach the total: 5/5 and 6/5 are complete, 4/5 is
            // not.
            if (bonusQuest.Points >= bonusQuest.KitchenBonusQuestType.TotalPoints)
            {
                SetCompleteState(true);
            }
            else
            {
                SetCompleteState(false);
            }
        }
    }

    private void SetCompleteState(bool complete)
    {
        _shineStarGameObject.SetActive(complete);
        _completeState = complete;

        if (complete)
        {
            // Killing existing tweens and resetting the scale first stops repeated calls from
            // stacking animations. The button then pulses to 1.2 and back every 2 seconds, and the
            // star turns a full circle every 10 seconds, both looping forever.
            _shineStarGameObject.transform.DOKill();
            _rewardButton.transform.DOKill();
            _rewardButton.transform.localScale = Vector3.one;
            _rewardButton.transform.DOScale(1.2f, 2).SetLoops(-1, LoopType.Yoyo);
            _shineStarGameObject.transform.DORotate(new Vector3(0, 0, 360), 10, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        }
        else
        {
            // Stops both tweens and restores the button's scale; the star keeps whatever rotation
            // it had when it stopped, but it is hidden.
            _shineStarGameObject.transform.DOKill();
            _rewardButton.transform.DOKill();
            _rewardButton.transform.localScale = Vector3.one;
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _rewardButton.EnableButton(!shouldBeBlocked);
    }

    #endregion
}
