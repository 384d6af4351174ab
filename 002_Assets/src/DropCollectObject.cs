/*
 * Flies an object to a target transform along a curved path with a bounce and a scale pop, then
 * destroys it and runs an optional callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class DropCollectObject : MonoBehaviour
{
    private Transform _transform;

    private void Awake()
    {
        _transform = transform;
    }

    public void BeginDropping(Transform targetTransform, float delayTime, Action callback = null)
    {
        var startPosition = _transform.position;
        var endPosition = targetTransform.position;
        // The two middle path points sit one and two thirds of the way along, shifted back and
        // forward by a sixth of the horizontal distance. Start (0,0,0) and end (60,30,0) give
        // (10,10,0) and (50,20,0).
        var inBetweenPointsDelta = new Vector3(endPosition.x - startPosition.x, 0, 0) / 6;

        var path = new[]
        {
            startPosition + (endPosition - startPosition) / 3 - inBetweenPointsDelta,
            startPosition + (endPosition - startPosition) / 3 * 2 + inBetweenPointsDelta,
            endPosition
        };

        gameObject.PlaceAbove(targetTransform.gameObject);
        // Starts at zero scale so the joined scale tween makes the object pop in.
        _transform.localScale = Vector3.zero;

        Sequence s = DOTween.Sequence();
        s.Append(_transform.DOLocalMoveY(_transform.localPosition.y + 30, 0.4f).SetDelay(delayTime).SetLoops(2, LoopType.Yoyo));
        s.Join(_transform.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack));
        s.Join(_transform.DOPath(path, 0.8f, PathType.CatmullRom, PathMode.Full3D, 5).SetEase(Ease.InSine));
        s.Append(_transform.DOScale(1, 0.6f));

        // The object is destroyed before the callback runs.
        s.OnComplete(() =>
        {
            NGUITools.Destroy(gameObject);

            if (callback != null)
            {
                callback();
            }
        });
    }
}
