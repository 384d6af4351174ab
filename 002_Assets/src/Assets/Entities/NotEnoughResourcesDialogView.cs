/*
 * Inspector-wired references for a view derived from DialogView, grouped into shared layout, two
 * switchable content objects, a simple purchase path and a totem path; it adds no behaviour of its
 * own.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class NotEnoughResourcesDialogView : DialogView
	{
        [Header("Common")]
        public UIGrid Grid;

        [Header("Objects")]
        public GameObject CommonObject;
        public GameObject TotemObject;

        [Header("Simple")]
        public ButtonWithConfirmationAndCost SimpleButtonToBuy;
        public UILabel SimpleHaveCurrency;

        [Header("Totem")]
        public UIButton TotemButton;
    }
}
