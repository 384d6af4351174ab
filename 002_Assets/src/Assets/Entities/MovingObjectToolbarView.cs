/*
 * Inspector references for the placement toolbar: layout grid, reject, hide, turn and accept
 * buttons, and the accept sprite and background switched by availability.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class MovingObjectToolbarView : MonoBehaviour
    {
        [Header("Common")]
        public UIGrid Grid;

        [Header("Reject")]
        public UIButton RejectButton;

        [Header("Hide")]
        public UIButton HideButton;

        [Header("Turn")]
        public UIButton TurnButton;

        [Header("Accept")]
        public UIButton AcceptButton;
        public UISprite AcceptSprite;
        public UISprite AcceptBackgroundSprite;
    }
}
