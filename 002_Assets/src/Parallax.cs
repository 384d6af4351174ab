/*
 * Shifts each child of a named scene object by a share of a movement vector that grows with the
 * child's index, giving a layered parallax; Init must run before UpdateVisualView, and running
 * Init again adds the children a second time.
 */
using System.Collections.Generic;
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public string ParentForParallaxObjects;

    public float DeltaMovingX = 0.15f;
    public float DeltaMovingY = 0.03f;
    private Vector3 _previousMovementVector;

    private List<GameObject> _backgroundMountains = new List<GameObject>();

    public void Init()
    {
        var parallax = GameObject.Find(ParentForParallaxObjects);
        if (parallax != null)
        {
            foreach (Transform mountains in parallax.transform)
            {
                _backgroundMountains.Add(mountains.gameObject);
            }
        }
    }

    public void UpdateVisualView(Vector3 movementVector)
    {
        if (_backgroundMountains.Count == 0)
        {
            return;
        }

        _previousMovementVector = movementVector;
        // Child i moves by (i + 1) times the factor: with an x movement of 2 and DeltaMovingX
        // 0.15, the third child moves 0.9, and z stays unchanged.
        for (int i = 0; i < _backgroundMountains.Count; i++)
        {
            var previousPosition = _backgroundMountains[i].transform.position;
            _backgroundMountains[i].transform.position = new Vector3(
                previousPosition.x + movementVector.x * DeltaMovingX * (i + 1),
                previousPosition.y + movementVector.y * DeltaMovingY * (i + 1), previousPosition.z);
        }
    }
}
