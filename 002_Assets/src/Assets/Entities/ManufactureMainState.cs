/*
 * Inspector-filled component holding a manufacture building's animator, its extra idle, bump and
 * work objects, and its marker and sleep pivots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class ManufactureMainState : MonoBehaviour
    {
        [Header("Common")]
        public Animator MainAnimator;
        public List<GameObject> AdditionalIdleObjects;
        public List<GameObject> AdditionalBumpObjects;
        public List<GameObject> AdditionalWorkObjects;

        [Header("Pivots")]
        public Transform NVTsPivot;

        public Transform SleepPivot;
    }
}
