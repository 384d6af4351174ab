using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The panel of logotypes shown while the game starts: each logotype fades in, stays and fades
/// out in turn, then the callback runs.
/// </summary>
public class LogotypesLoadersView : MonoBehaviour
{
    public List<UIWidget> Logotypes = new List<UIWidget>();
    public float FadeTime = 0.5f;
    public float ShowTime = 1f;

    public void PlayAnimation(TweenCallback callback)
    {
        var sequence = DOTween.Sequence();
        for (int i = 0; i < Logotypes.Count; i++)
        {
            var logotype = Logotypes[i];
            if (logotype == null)
            {
                continue;
            }

            logotype.alpha = 0f;
            sequence.Append(DOTween.To(() => logotype.alpha, x => logotype.alpha = x, 1f, FadeTime));
            sequence.AppendInterval(ShowTime);
            sequence.Append(DOTween.To(() => logotype.alpha, x => logotype.alpha = x, 0f, FadeTime));
        }
        sequence.AppendInterval(0f);
        sequence.OnComplete(callback);
    }
}
