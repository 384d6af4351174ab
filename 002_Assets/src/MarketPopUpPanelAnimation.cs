/*
 * Slides a market pop-up in and out with the DoTweenTranslate on the same object. It moves forward
 * with an OutBack ease and backward with an InBack ease, after which Close deactivates Parent.
 */
using Assets.GUIUtils;
using DG.Tweening;
using UnityEngine;

public class MarketPopUpPanelAnimation : MonoBehaviour {
    public Transform From;
    public Transform To;
    public GameObject Parent;

    public void StartUp()
    {
         var animation = gameObject.GetComponent<DoTweenTranslate>();
        animation.MoveForward(null, Ease.OutBack);
    }

    public void StartDown()
    {
        var animation = gameObject.GetComponent<DoTweenTranslate>();
        animation.MoveBackward(Close, Ease.InBack);
    }

    public void Close()
    {
        Parent.SetActive(false);
    }
}
