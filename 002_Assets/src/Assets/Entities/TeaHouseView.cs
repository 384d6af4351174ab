/*
 * Inspector references to a tea house's destroyed and restored animators and the pivots used to
 * place its effects.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class TeaHouseView : MonoBehaviour
    {
        #region Components

        [Header("Animators")]
        public Animator DestroyedStateAnimator;
        public Animator RestoredStateAnimator;

        [Header("Pivots")]
        public GameObject GradeEffectPivot;
        public GameObject ReadyEffectPivot;
        public GameObject WorkEffectPivot;
        public GameObject ReadyNVTsPivot;

        #endregion
    }
}
