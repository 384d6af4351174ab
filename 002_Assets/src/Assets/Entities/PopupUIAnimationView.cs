/*
 * Widgets of the animation dialog: the title localizer, the texture showing the rendered
 * animation, and the skip tip object.
 */
using UnityEngine;

namespace Assets.Entities {
    public class PopupUIAnimationView : MonoBehaviour {
        public UILocalize TitleLocalization;
        public UITexture Texture;
        public GameObject TipLabelObject;
    }
}
