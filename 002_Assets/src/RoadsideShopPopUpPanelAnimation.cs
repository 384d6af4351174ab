/*
 * Moves the roadside shop pop-up panel between scene anchors with the DoTweenTranslate on the same
 * object. StartUp snaps the panel to Awake and slides it to From. StartLeft carries it from From
 * to To. StartDown and StartDownWithSale play a pair backward and pass Close as the callback,
 * which hides Parent, this object and the sale panel.
 */
using Assets.GUIUtils;
using DG.Tweening;
using UnityEngine;

public class RoadsideShopPopUpPanelAnimation : MonoBehaviour
{
    public Transform From;

    public Transform To;

    public Transform Awake;

    public Transform FinishWithSale;

    public GameObject Parent;

    public DoTweenTranslate SalePanel;

    public Transform FinishSale;

    public void StartUp()
    {
        var tween = gameObject.GetComponent<DoTweenTranslate>();
        // The snap puts the panel at the tween's start anchor even if an earlier animation left it
        // elsewhere.
        transform.position = Awake.position;

        tween.FromTransform = Awake;
        tween.ToTransform = From;
        tween.MoveForward(null, Ease.OutBack);
    }

    public void StartDown()
    {
        var tween = gameObject.GetComponent<DoTweenTranslate>();
        tween.FromTransform = Awake;
        tween.ToTransform = From;
        // Uses the same Awake-to-From pair as StartUp but plays it backward, with Close passed as
        // the callback.
        tween.MoveBackward(Close, Ease.InBack);
    }

    public void StartDownWithSale()
    {
        var tween = gameObject.GetComponent<DoTweenTranslate>();
        tween.FromTransform = FinishWithSale;
        tween.ToTransform = To;
        tween.MoveBackward(Close, Ease.InBack);

        // Only the sale tween's start anchor is replaced; its end anchor stays as set in the
        // inspector.
        SalePanel.FromTransform = FinishSale;
        SalePanel.MoveBackward(null, Ease.InBack);
    }

    public void StartLeft()
    {
        var tween = gameObject.GetComponent<DoTweenTranslate>();
        tween.FromTransform = From;
        tween.ToTransform = To;
        tween.MoveForward(null, Ease.OutBack);
    }

    public void Close()
    {
        Parent.SetActive(false);
        gameObject.SetActive(false);
        // SalePanel may be left unassigned for Close, but StartDownWithSale uses it without a
        // check.
        if (SalePanel != null)
        {
            SalePanel.gameObject.SetActive(false);
        }
    }
}
