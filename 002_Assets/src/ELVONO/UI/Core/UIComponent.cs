/*
 * Base class for the UI components. It caches the RectTransform on first access, and in Awake it
 * turns off applyConfig for every UIComponent below it. Only the top-most component then applies
 * its own configuration in Start.
 */
using UnityEngine;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// Base class for every ui component.
    /// Provides a generic rect transform as a property.
    /// </summary>
    public class UIComponent : MonoBehaviour
    {
        private RectTransform rectTransform;
        protected bool applyConfig = true;

        public RectTransform rect
        {
            get
            {
                // Fetched on first use and cached for later calls.
                if (rectTransform == null) {
                    rectTransform = gameObject.GetComponent<RectTransform>();
                }
                return rectTransform;
            }
        }

        protected virtual void Awake()
        {
            disableChildConfigurations();
        }

        private void disableChildConfigurations()
        {
            if (!applyConfig)
            {
                return;
            }

            // The result includes this component, hence the skip. By default inactive children are
            // not returned, so they keep applyConfig true. For example, a panel over a cell over
            // an avatar clears the flag on both the cell and the avatar.
            var uiComponents = gameObject.GetComponentsInChildren<UIComponent>();
            foreach (var comp in uiComponents)
            {
                if (comp == this)
                {
                    continue;
                }

                comp.applyConfig = false;
                comp.disableChildConfigurations();
            }
        }
    }
}
