/*
 * Animates a window between MinimumScale and full size with DOTween sequences and hands each one
 * to UserInterfacesManager.ChangeActiveUIAnimation, which first completes any previous UI
 * animation. Opening scales up with an OutBack ease. If InternalObjectTransform is set, it also
 * nudges that object 10 units down and back, then activates the window and repositions its
 * SetPositionObject children. Closing and hiding both shrink and deactivate the window; close
 * takes its callback directly, while hide stores it in _callback.
 */
using UnityEngine;
using Assets.Entities;
using Assets.GUIUtils;
using DG.Tweening;

public class FadeInOutDialog : MonoBehaviour {

    public Transform InternalObjectTransform;

    System.Action _callback;

    public float MinimumScale = 0.7f;

    public float DurationTime = 0.15f;

    public void OpenWindow()
    {
        // The scale is reset even on an inactive object, which then stays inactive with no
        // animation.
        transform.localScale = Vector3.one * MinimumScale;
        if (transform.gameObject.activeSelf)
        {
            // The open sequence lasts DurationTime, or three times that with an internal
            // transform: 0.15 s or 0.45 s with the defaults.
            var sequence = AnimateOpenWindow(transform);
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ChangeActiveUIAnimation(sequence);
        }
    }

    /// <summary>
    /// On an inactive object the callback runs at once with no animation.
    /// </summary>
    public void CloseWindow(System.Action callback = null)
    {
        if (transform.gameObject.activeSelf)
        {
            var sequence = AnimateCloseWindow(transform, callback);
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ChangeActiveUIAnimation(sequence);
        }
        else
        {
            gameObject.SetActive(false);
            if (callback != null)
                callback();
        }
    }

    /// <summary>
    /// On an inactive object nothing happens and the callback is not called.
    /// </summary>
    public void HideWindow(System.Action callback = null)
    {
        if (transform.gameObject.activeSelf)
        {
            var sequence = AnimateHideWindow(transform);
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ChangeActiveUIAnimation(sequence);
            // Set after the sequence is built; the sequence reads _callback only when it ends, so
            // a later HideWindow call overwrites the callback an earlier hide will run.
            _callback = callback;
        }
    }

    Sequence AnimateOpenWindow(Transform transformToAnimate)
    {
        Sequence sequence = DOTween.Sequence();
        sequence.id = "Open";

        sequence.Append(DOTween.To(()      => transformToAnimate.transform.localScale,
                                   x       => transformToAnimate.transform.localScale = x,
                                   Vector3.one, DurationTime)
                              .SetEase(Ease.OutBack));

        if (InternalObjectTransform != null)
        {
            var origPos = InternalObjectTransform.localPosition;
            // Each leg of the nudge takes DurationTime, and the second leg returns to the position
            // captured when the sequence was built.
            var offset = new Vector3(0, -10, 0);

            sequence.Append(DOTween.To(()      => InternalObjectTransform.localPosition,
                                       x       => InternalObjectTransform.localPosition = x,
                                       origPos + offset, DurationTime)
                                  .SetEase(Ease.InOutQuad));
            sequence.Append(DOTween.To(()      => InternalObjectTransform.localPosition,
                                       x       => InternalObjectTransform.localPosition = x,
                                       origPos, DurationTime)
                                  .SetEase(Ease.InOutQuad));
        }

        sequence.AppendCallback(() =>
                                    {
                                        transformToAnimate.gameObject.SetActive(true);
                                        SetPositionForGrids(transformToAnimate);
                                    });

        return sequence;
    }

    Sequence AnimateHideWindow(Transform transformToAnimate)
    {
        Sequence sequence = DOTween.Sequence();
        sequence.id = "Hide";
        sequence.Append(DOTween.To(()      => transformToAnimate.localScale,
                                   x       => transformToAnimate.localScale = x,
                                   Vector3.one * MinimumScale, DurationTime)
                               .SetEase(Ease.InBack));

        sequence.AppendCallback(() =>
        {
            transformToAnimate.gameObject.SetActive(false);
            if (_callback != null)
                _callback();
        });

        return sequence;
    }

    Sequence AnimateCloseWindow(Transform transformToAnimate, System.Action action = null)
    {
        Sequence sequence = DOTween.Sequence();
        sequence.id = "Close";
        sequence.Append(DOTween.To(()      => transformToAnimate.localScale,
                                   x       => transformToAnimate.localScale = x,
                                   Vector3.one * MinimumScale, DurationTime)
                               .SetEase(Ease.InBack));

        sequence.AppendCallback(() =>
        {
            transformToAnimate.gameObject.SetActive(false);
            if (action != null)
                action();
        });

        return sequence;
    }

    void SetPositionForGrids(Transform transform)
    {
        var components = transform.GetComponentsInChildren<SetPositionObject>();
        if (components != null)
        {
            foreach (var c in components)
                c.SetPosition();
        }
    }
}
