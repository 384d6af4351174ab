/*
 * Holds references to a dialog title's label, close button and info button.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class DialogTitleView : MonoBehaviour
    {
        public UILocalize Title;
        public UIButton CloseButton;
        public UIButton InfoButton;
    }
}
