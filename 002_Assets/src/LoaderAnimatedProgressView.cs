/*
 * Plays a looping wave over a row of sprites. Each part tweens to white and then back to the
 * starting color set from the same FromHex value. Each part starts a quarter second after the one
 * before it.
 */
using UnityEngine;
using DG.Tweening;

public class LoaderAnimatedProgressView : MonoBehaviour
{
    private const float _onePartTime = 0.5f;
    private const float _additionalMultiplier = 0.5f;

    public UISprite[] Parts;

    private Sequence _animation;

    public void StartAnimation()
    {
        // A restart kills the old sequence, so two loops never drive the same sprites.
        if (_animation != null)
        {
            _animation.Kill();
            _animation = null;
        }

        _animation = DOTween.Sequence();

        for (int i = 0; i < Parts.Length; i++)
        {
            UISprite sprite = Parts[i].GetComponent<UISprite>();
            sprite.color = Color.white.FromHex("ffffff00");
        }

        for (int i = 0; i < Parts.Length; i++)
        {
            UISprite currentSprite = Parts[i].GetComponent<UISprite>();
            // Example: part 2 starts at 2 × 0.5 × 0.5 = 0.5 s, reaches white at 1.0 s and finishes
            // reverting at 1.25 s.
            float currentTimeOffset = i * _onePartTime * _additionalMultiplier;
            _animation.Insert(currentTimeOffset, DOTween.To(() => currentSprite.color, x => currentSprite.color = x, Color.white, _onePartTime));
            _animation.Insert(currentTimeOffset + _onePartTime, DOTween.To(() => currentSprite.color, x => currentSprite.color = x, Color.white.FromHex("ffffff00"), _onePartTime * _additionalMultiplier));
        }

        _animation.SetLoops(-1);
    }
}
