/*
 * Holds the inspector-assigned title localizer and description label that
 * PopupPanelSimpleTextController fills.
 */
using UnityEngine;

namespace Assets.Entities {
    public class PopupPanelSimpleTextView : MonoBehaviour {
        public UILocalize TitleLocalization;
        public UILabel DescriptionLabel;
    }
}
