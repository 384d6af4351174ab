/*
 * Base of every chat panel the router shows and hides. The hooks are the router's; Show and Hide
 * hand the panel to the router.
 */
using UnityEngine;

namespace ELVONO.UI.Core
{
    public class UITransitableComponent : UIComponent, IUITransitable
    {
        public virtual void OnEnable()
        {
        }

        public virtual void OnDisable()
        {
        }

        public virtual void OnUIShow()
        {
        }

        public virtual void OnUIHide()
        {
        }

        public virtual void OnUIEnable()
        {
        }

        public virtual void OnUIDisable()
        {
        }

        public virtual void OnUIRefresh()
        {
        }

        public virtual void OnUITransitionComplete()
        {
        }

        public void Show()
        {
            Show(RouterHistoryMode.pushState, null);
        }

        public void Show(RouterHistoryMode mode, UITransitionConfig config)
        {
            Registry.router.Show(this, mode, config);
        }

        /// <summary>
        /// Shows the panel over the current one, coming up from the bottom.
        /// </summary>
        public void Popup()
        {
            Show(RouterHistoryMode.pushState, new UITransitionSlideOnTop.Config(0.25f, UITransitionSlide.SlideDirection.bottom));
        }

        public void Hide()
        {
            Hide(null);
        }

        public void Hide(UITransitionConfig config)
        {
            Registry.router.Hide(this, config);
        }
    }
}
