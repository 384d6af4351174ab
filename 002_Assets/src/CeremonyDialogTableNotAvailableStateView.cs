/*
 * Shows the locked-table panel, which has a localized message with the player level at which the
 * table opens. It slides the panel from its out anchor to its in anchor when shown, and back when
 * hidden.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CeremonyDialogTableNotAvailableStateView : MonoBehaviour, ICeremonyShowHideAnimation
{
    [SerializeField]
    private Transform _animationPartParent;
    [SerializeField]
    private UILabel _text;

    /// <summary>
    /// Localization key whose format receives the level as its only argument.
    /// </summary>
    private const string _key = "Ceremony_new_table_will_be_opened_at_level";

    [SerializeField]
    private Transform _inAnchor;
    [SerializeField]
    private Transform _outAnchor;

    public void SetView(int levelAvailable)
    {
        var str = Localization.Format(_key, levelAvailable.ToString());
        _text.text = str;
    }

    void ICeremonyShowHideAnimation.PlayShowInAnimation(float duration, Action callback)
    {
        // The panel snaps to the out anchor first, so every show starts from the same place even
        // if an earlier tween left it elsewhere.
        _animationPartParent.position = _outAnchor.position;

        var t1 = DOTween.To(() =>
        {
            return _animationPartParent.transform.position;
        }, pSetValue =>
        {
            _animationPartParent.transform.position = pSetValue;
        }, _inAnchor.position, duration);

        if (callback != null)
            t1.OnComplete(() =>
            {
                callback();
            });

        t1.Play();
    }

    void ICeremonyShowHideAnimation.PlayHideOutAnimation(float duration, Action callback)
    {
        // Hiding snaps to the in anchor first, mirroring the show animation.
        _animationPartParent.position = _inAnchor.position;

        var t1 = DOTween.To(() =>
        {
            return _animationPartParent.position;
        }, pSetValue =>
        {
            _animationPartParent.position = pSetValue;
        }, _outAnchor.position, duration);

        if (callback != null)
            t1.OnComplete(() =>
            {
                callback();
            });

        t1.Play();
    }
}
