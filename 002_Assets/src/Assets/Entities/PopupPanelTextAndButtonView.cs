/*
 * Inspector-assigned widgets of the text-and-button popup: the title and button localizers, the
 * description label and the clickable button.
 */
using UnityEngine;

namespace Assets.Entities {
    public class PopupPanelTextAndButtonView : MonoBehaviour {
        public UILocalize TitleLocalization;
        public UILabel DescriptionLabel;
        public UILocalize ButtonLocalization;
        public UIButton Button;
    }
}
