// Stand-in for DOTween's hidden runner object (the DOTween plug-in is a host these machines
// lack): moves the running tweens on each frame.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }
}
