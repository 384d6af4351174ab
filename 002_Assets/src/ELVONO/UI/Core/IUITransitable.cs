/*
 * Screen contract with hooks for show, hide, enable, disable, refresh and completed transition,
 * plus the screen's RectTransform.
 */
using UnityEngine;

namespace ELVONO.UI.Core
{
    public interface IUITransitable
    {
        /// <summary>
        /// On screen have been shown
        /// </summary>
        void OnUIShow();

        /// <summary>
        /// On screen have been hidden
        /// </summary>
        void OnUIHide();

        void OnUIDisable();
        void OnUIEnable();
        void OnUIRefresh();
        void OnUITransitionComplete();
        RectTransform rect { get; }
    }

}
