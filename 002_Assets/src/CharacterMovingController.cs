/*
 * Walks a character object along a list of points with a DOTween path. At each waypoint it flips
 * the object to face the next point and updates its sorting layer.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;

public class CharacterMovingController : MonoBehaviour
{
    private Vector3[] _pathArray;
    private CharacterItem _character;
    private Sequence _mySequence;
    private SkinnedMeshRenderer[] _renderers;

    public void BeginMoving(List<Vector3> path, Action OnCompleteCallback, CharacterItem character)
    {
        _renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        _character = character;
        _pathArray = path.ToArray();
        _mySequence = DOTween.Sequence();
        float walkingDuration = character.CharacterType.GetTimeAfterBehaviour(CharacterBehaviour.Walking);
        // The duration scales with the point count: a walking time of 0.5 and 4 points give a
        // total of 2 at linear speed.
        _mySequence.Append(gameObject.transform.DOPath(_pathArray, walkingDuration * path.Count, PathType.Linear).SetEase(Ease.Linear)
                 .OnWaypointChange(ChangeRotation));

        _mySequence.OnComplete(() =>
        {
            // The caller's list is cleared before the callback runs.
            path.Clear();
            OnCompleteCallback();
        });

    }

    private void ChangeRotation(int value)
    {
        // The last waypoint has no next point, so orientation and sorting stay unchanged there.
        if (value < _pathArray.Length - 1)
        {
            // Moving toward larger x makes the x scale negative; otherwise it becomes positive.
            bool isLookToLeft = _pathArray[value + 1].x - _pathArray[value].x > 0;
            gameObject.transform.localScale = new Vector3(Mathf.Abs(gameObject.transform.localScale.x) * (isLookToLeft ? -1 : 1), gameObject.transform.localScale.y, gameObject.transform.localScale.z);
            var indexes = Assets.Common.GridUtils.Calculate2DIndexes(_pathArray[value], 0);
            Toolbox.Instance.SceneController.SetSortingLayerAtPosition(gameObject, indexes);
        }
    }

    public void Stop()
    {
        if (_mySequence != null)
        {
            // Kill without arguments does not complete the tween, so the completion callback is
            // not invoked.
            _mySequence.Kill();
        }
    }
}
