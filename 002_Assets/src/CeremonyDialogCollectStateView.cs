/*
 * Turns presses of the collect button into OnCollectRewardButtonClicked and lets Block switch that
 * button on or off. The two animation methods slide the panel from its out anchor to its in anchor
 * and back, calling the given callback when the slide ends.
 */
using System;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;

public class CeremonyDialogCollectStateView : MonoBehaviour, ICeremonyShowHideAnimation
{
    public event Action OnCollectRewardButtonClicked;

    [SerializeField]
    private Transform _animationPartParent;
    [SerializeField]
    private Transform _inAnchor;
    [SerializeField]
    private Transform _outAnchor;

    [SerializeField]
    private UIButton _collectButton;

    private void Awake()
    {
        // Clearing first leaves this handler as the button's only one, including any set in the
        // inspector.
        _collectButton.onClick.Clear();
        _collectButton.onClick.Add(new EventDelegate(HandleOnCollectRewardButtonClicked));
    }

    public void Block(bool shouldBeBlocked)
    {
        _collectButton.EnableButton(!shouldBeBlocked);
    }

    private void HandleOnCollectRewardButtonClicked()
    {
        if (OnCollectRewardButtonClicked != null)
            OnCollectRewardButtonClicked();
    }

    void ICeremonyShowHideAnimation.PlayShowInAnimation(float duration, Action callback)
    {
        Slide(_outAnchor, _inAnchor, duration, callback);
    }

    void ICeremonyShowHideAnimation.PlayHideOutAnimation(float duration, Action callback)
    {
        Slide(_inAnchor, _outAnchor, duration, callback);
    }

    /// <summary>
    /// Snaps to the start anchor before tweening, so the slide always covers the full distance
    /// between anchors.
    /// </summary>
    private void Slide(Transform from, Transform to, float duration, Action callback)
    {
        _animationPartParent.position = from.position;
        var t1 = DOTween.To(() => _animationPartParent.position, pSetValue => _animationPartParent.position = pSetValue, to.position, duration);
        if (callback != null)
            t1.OnComplete(() => callback());
        t1.Play();
    }
}
