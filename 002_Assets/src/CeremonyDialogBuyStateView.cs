/*
 * Shows the cost of opening, as the requirement's icon and count, or hides it when there is none,
 * and turns presses of the open button into OnOpenButtonClicked for whoever subscribed. Block
 * switches the button on or off, and the two animation methods slide the panel between its out and
 * in anchors.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;

public class CeremonyDialogBuyStateView : MonoBehaviour, ICeremonyShowHideAnimation
{
    public event Action OnOpenButtonClicked;

    [SerializeField]
    private Transform _animationPartParent;
    [SerializeField]
    private Transform _inAnchor;
    [SerializeField]
    private Transform _outAnchor;

    [SerializeField]
    private UIButton _openButton;
    [SerializeField]
    private GameObject _costObject;
    [SerializeField]
    private UISprite _costIcon;
    [SerializeField]
    private UILabel _costLabel;

    private void Awake()
    {
        // Clearing the list first leaves this handler as the only one on the button, including any
        // set in the inspector.
        _openButton.onClick.Clear();
        _openButton.onClick.Add(new EventDelegate(HandleOnOpenButtonClicked));
    }

    public void SetView(Requirement tollForOpen)
    {
        _costObject.SetActive(tollForOpen != null);
        if (tollForOpen != null)
        {
            _costIcon.SetSprite(tollForOpen.GetPrefabForUIName());
            _costLabel.text = tollForOpen.Count.ToString();
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _openButton.EnableButton(!shouldBeBlocked);
    }

    private void HandleOnOpenButtonClicked()
    {
        if (OnOpenButtonClicked != null)
            OnOpenButtonClicked();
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
    /// The panel is moved to the start anchor before tweening, so every show starts at the out
    /// anchor whatever its position was; the callback, if any, runs when the tween completes.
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
