/*
 * Animates the hold-to-move arrow. Pressing drops the background and fills the arrow, then raises
 * OnEndAnimation with Position. Unpressing stops the animation and resets it.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Arch.Events;

public class MovableArrowAnimation : MonoBehaviour
{
    public delegate void EndAnimationEvent(InputEvent startPosition); 

    public event EndAnimationEvent OnEndAnimation;


    public Transform Background;
    public UISprite ProgressArrow;
    Sequence _mySequence;
    bool _pressed;

    public InputEvent Position;

    void Start()
    {
    
    }

    public void ExecutePressActivity()
    {
        _mySequence = DOTween.Sequence();
        // The background moves for 0.1 s, then the arrow fills to 1 over 0.7 s, so OnEndAnimation
        // fires 0.8 s after the press unless the sequence is killed first.
        _mySequence.Append(Background.DOLocalMoveY(-13.23f, 0.1f).SetEase(Ease.OutBack));
        _mySequence.Append(DOTween.To(() => ProgressArrow.fillAmount, x => ProgressArrow.fillAmount = x, 1f, 0.7f));
        _mySequence.SetId("animation");
        _mySequence.OnComplete(() =>
        {
            OnEndAnimation(Position);
        });
    }

    public void ExecuteUnPressActivity()
    {
        // Killing without completing keeps OnComplete from firing. This needs a sequence created
        // by ExecutePressActivity.
        _mySequence.Kill();
        Background.localPosition = new Vector3(Background.localPosition.x, -266.36f, Background.localPosition.z);
        ProgressArrow.fillAmount = 0;
    }
}
