/*
 * Slides Background's bottom anchor with DOTween each time the activation button is clicked,
 * alternating between two offsets on successive clicks.
 */
using DG.Tweening;
using UnityEngine;

public class MainPanelRetentionView : MonoBehaviour
{
    public UISprite Background;
    public UIButton ActivationButton;
    public float DurationTime;

    /// <summary>
    /// When false, the next click tweens to -313 with OutBack; when true, it tweens to -143 with
    /// InBack.
    /// </summary>
    private bool _toggle = false;

    private void Start()
    {
        ActivationButton.onClick.Add(new EventDelegate(AnimateBackground));
    }

    /// <summary>
    /// Action by which panel will be animated - hidden or revealed
    /// </summary>
    private void AnimateBackground()
    {
        if (_toggle)
        {
            // Each tween runs from the anchor's current value over DurationTime seconds.
            DG.Tweening.DOTween.To(() => Background.bottomAnchor.absolute,
                    x => Background.bottomAnchor.absolute = x, -143, DurationTime)
                .SetEase(DG.Tweening.Ease.InBack);
        }
        else
        {
            DG.Tweening.DOTween.To(() => Background.bottomAnchor.absolute,
                    x => Background.bottomAnchor.absolute = x, -313, DurationTime)
                .SetEase(DG.Tweening.Ease.OutBack);
        }

        // The toggle flips as soon as the tween starts, so a quick second click reverses direction
        // mid-slide.
        SwitchToggle();
    }

    private void SwitchToggle()
    {
        _toggle = !_toggle;
    }
}
