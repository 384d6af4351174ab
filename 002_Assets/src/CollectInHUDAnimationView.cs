/*
 * Plays a pop-in effect with a flash on a HUD element, using one DOTween sequence that is built on
 * first use and reused afterwards.
 */
using DG.Tweening;
using UnityEngine;

public class CollectInHUDAnimationView : MonoBehaviour
{
    public UIWidget FlashWidget;

    /// <summary>
    /// Built lazily by BeginAnimate and kept alive with auto-kill off, so later calls can restart
    /// it instead of rebuilding it.
    /// </summary>
    private Sequence _mySequence;
    public float MinimumScale = 0.1f;

    /// <summary>
    /// Resets the starting pose: the object shrunk to the given scale, the flash at full size and
    /// fully transparent.
    /// </summary>
    private void MinimizeScale(float minimumValue)
    {
        transform.localScale = Vector3.one * minimumValue;
        FlashWidget.transform.localScale = Vector3.one;
        FlashWidget.alpha = 0f;
    }

	public void BeginAnimate()
    {
        if (_mySequence == null)
        {
            _mySequence = DOTween.Sequence();
            _mySequence.SetAutoKill(false);
            _mySequence.OnStart(() => MinimizeScale(MinimumScale));
            // First phase, 0.5 s: the object overshoots to 1.2 while the flash fades in and grows
            // to 1.5. Second phase, 0.6 s: the object settles to 1 while the flash fades out and
            // returns to 1 over 0.4 s.
            _mySequence.Append(transform.DOScale(1.2f, 0.5f).SetEase(Ease.OutBack));
            _mySequence.Join(DOTween.To(() => FlashWidget.alpha, x => FlashWidget.alpha = x, 1f, 0.5f));
            _mySequence.Join(FlashWidget.transform.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack));
            _mySequence.Append(transform.DOScale(1f, 0.6f));
            _mySequence.Join(DOTween.To(() => FlashWidget.alpha, x => FlashWidget.alpha = x, 0f, 0.4f));
            _mySequence.Join(FlashWidget.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack));
        }
        else
        {
            _mySequence.Restart();
        }
	}

    /// <summary>
    /// Keyboard controls for the sequence: T restarts, R rewinds, E plays; each does nothing until
    /// BeginAnimate has built the sequence.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            if (_mySequence != null)
            {
                _mySequence.Restart();
            }
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (_mySequence != null)
            {
                _mySequence.Rewind();
            }
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (_mySequence != null)
            {
                _mySequence.Play();
            }
        }
    }
}
