/*
 * Carries the data of a dragged location character, and either undoes a drag or animates a move.
 */
using Assets.Entities;
using DG.Tweening;
using System;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Assets.NGUIUtils;

public class LocationDragData : MonoBehaviour
{
    [HideInInspector]
    public CharacterItem CharacterData;
    [HideInInspector]
    public GameObject OriginalInGrid;
    [HideInInspector]
    public CharacterBaseController CharacterController;

    public void ReturnCharacter(Action callback = null)
    {
        //Возвращаем тень на начальную позицию
        UISprite shadowImage = OriginalInGrid.GetComponent<UISprite>();
        shadowImage.color = Color.white;

        // GetComponentsInChildren includes the object itself, so the check keeps the grid entry
        // and destroys only children, such as the shadow sprite added at drag start.
        Transform[] candles = OriginalInGrid.GetComponentsInChildren<Transform>();
        for (int i = 0; i < candles.Length; i++)   
            if (candles[i].gameObject != OriginalInGrid)
            {
                NGUITools.Destroy(candles[i].gameObject);
            }

        // Re-enables the collider disabled at drag start so the entry can be dragged again, then
        // destroys the dragged character.
        OriginalInGrid.GetComponent<Collider2D>().enabled = true;
        CharacterController.Destroy();

        if (callback != null)
        {
            callback();
        }
    }

    public static void MoveTo(Transform objectToMove, Vector3 destinationPoint, float timeForMoving = 1f, Action callback = null)
    {
        // Tweens the world position over timeForMoving seconds; the callback runs only when the
        // tween completes.
        var mover = DOTween.To(() => objectToMove.position, x => objectToMove.position = x, destinationPoint, timeForMoving);
        if (callback != null)
            mover.OnComplete(() => {
                callback();
            });
    }
}
