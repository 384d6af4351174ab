/*
 * Inspector-bound references for the round timer widget, whose object must also carry a
 * WindowPivotCenter.
 */
using UnityEngine;

namespace Assets.Entities
{
    [RequireComponent(typeof(WindowPivotCenter))]
    public class NVTRoundTimerView : MonoBehaviour
    {
        public UISprite RequirementIcon;
        public UISprite ProgressSprite;
        public GameObject ReadyObject;
        public GameObject InProcessObject;
        public UIButton Button;
    }
}
