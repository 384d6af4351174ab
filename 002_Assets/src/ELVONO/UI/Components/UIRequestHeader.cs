/*
 * Exposes the title and count text elements assigned in the Inspector, so other code can fill in a
 * request section header.
 */
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIRequestHeader : UIComponent
    {
        [SerializeField]
        private UnityEngine.UI.Text titleLabel;
        [SerializeField]
        private UnityEngine.UI.Text countLabel;

        public UnityEngine.UI.Text TitleLabel
        {
            get { return titleLabel; }
        }

        public UnityEngine.UI.Text CountLabel
        {
            get { return countLabel; }
        }
    }
}
