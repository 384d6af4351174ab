/*
 * Animates a cloud made of several sprite pieces. Enabling the cloud view turns the pieces on one
 * by one with a fixed delay, each fading in by itself, then shows the button and starts a timer
 * that calls Close. Close stops that timer and hides the pieces in reverse order, each fading out
 * and deactivating itself, before the whole cloud is deactivated. Every tween is targeted at its
 * piece's GameObject, so a new fade, a disable or a hide kills the previous one.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class QuestHUDElementCloudObjectView : MonoBehaviour
{
    private UISprite _sprite;
    private Vector3 _initialPos;
    private Vector3 _initialScale;
    private Transform _tr;

    [HideInInspector]
    public float TimeToAppear;

    private void Awake()
    {
        _sprite = GetComponent<UISprite>();
        _tr = transform;
        // These are captured once so each OnEnable restores the authored position and scale.
        _initialPos = _tr.localPosition;
        _initialScale = _tr.localScale;
    }

    private void OnEnable()
    {
        _tr.localPosition = _initialPos;
        _tr.localScale = _initialScale;
        _sprite.color = new Color(1f, 1f, 1f, 0f);
        // Killing by target stops a running hide first, so its deactivate callback cannot fire on
        // a freshly shown piece.
        DOTween.Kill(gameObject);

        var seq = DOTween.Sequence();
        seq.Append(DOTween.ToAlpha(() => _sprite.color, (val) => { _sprite.color = val; }, 1f, TimeToAppear));
        seq.SetTarget(gameObject);
        seq.Play();
    }

    private void OnDisable()
    {
        DOTween.Kill(gameObject);
    }

    public void Hide(float timeToHide)
    {
        DOTween.Kill(gameObject);
        var seq = DOTween.Sequence();
        // The deactivate callback runs only after the fade finishes, and a later Kill on this
        // object cancels it.
        seq.Append(DOTween.ToAlpha(() => _sprite.color, (val) => { _sprite.color = val; }, 0f, timeToHide))
            .AppendCallback(() => { gameObject.SetActive(false); });
        seq.SetTarget(gameObject);

        seq.Play();
    }
}

public class QuestHUDElementCloudView : MonoBehaviour
{
    [SerializeField]
    private List<QuestHUDElementCloudObjectView> _clouds;

    [SerializeField]
    private UIButton _button;

    private Coroutine _autoCloseRoutine;

    [SerializeField]
    private float _secondsToAutoDisable = 5f;

    [SerializeField]
    private float _secondsBetweenCloundsAppearAndDissappear = 0.1f;

    public bool IsCloudOpened
    {
        get;
        private set;
    }

    private void Awake()
    {
        IsCloudOpened = false;

        if (_clouds != null)
        {
            for (int i = 0; i < _clouds.Count; i++)
            {
                // Each piece fades in over the same interval that separates the pieces, so one
                // finishes as the next one appears.
                _clouds[i].TimeToAppear = _secondsBetweenCloundsAppearAndDissappear;
            }
        }
    }

    private void OnEnable()
    {
        IsCloudOpened = true;

        if (isActiveAndEnabled)
        {
            StartCoroutine(EnablingCloudsRoutine());
            // Stopping any earlier timer makes a re-enable restart the full auto-close wait.
            if (_autoCloseRoutine != null)
            {
                StopCoroutine(_autoCloseRoutine);
            }
            _autoCloseRoutine = StartCoroutine(AutoCloseRoutine());
        }
    }

    public void Close()
    {
        if (_autoCloseRoutine != null)
        {
            StopCoroutine(_autoCloseRoutine);
            _autoCloseRoutine = null;
        }

        IsCloudOpened = false;
        // Coroutines cannot start on an inactive object, so a cloud that is already hidden only
        // clears its flag.
        if (isActiveAndEnabled)
        {
            StartCoroutine(DisablingCloudsRoutine());
        }
    }

    private IEnumerator EnablingCloudsRoutine()
    {
        _button.gameObject.SetActive(false);
        WaitForSeconds delay = new WaitForSeconds(_secondsBetweenCloundsAppearAndDissappear);
        if (_clouds != null)
        {
            // With three pieces and 0.1 s spacing, the last piece appears at 0.2 s and the button
            // at 0.3 s.
            for (int i = 0; i < _clouds.Count; i++)
            {
                _clouds[i].gameObject.SetActive(true);
                yield return delay;
            }
        }
        _button.gameObject.SetActive(true);
    }

    private IEnumerator DisablingCloudsRoutine()
    {
        _button.gameObject.SetActive(false);
        WaitForSeconds delay = new WaitForSeconds(_secondsBetweenCloundsAppearAndDissappear);
        if (_clouds != null)
        {
            // The pieces hide in reverse order, so the last one shown leaves first. The cloud
            // object turns off only after every piece's delay has passed.
            for (int i = _clouds.Count - 1; i >= 0; i--)
            {
                _clouds[i].Hide(_secondsBetweenCloundsAppearAndDissappear);
                yield return delay;
            }
        }
        gameObject.SetActive(false);
    }

    private IEnumerator AutoCloseRoutine()
    {
        WaitForSeconds delay = new WaitForSeconds(_secondsToAutoDisable);
        yield return delay;
        // Without a piece list there is nothing to fade, so the object is simply turned off.
        if (_clouds != null)
        {
            Close();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
