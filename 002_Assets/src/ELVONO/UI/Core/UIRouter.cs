/*
 * Keeps the chat panels in a history stack. Show puts a panel on top (replaceState takes the
 * current top out first), Hide takes a panel out and gives the one below back the screen. The
 * panel on top is the only one enabled; a panel covered by a slide on top stays shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Core
{
    public class UIRouter : IUIRouter
    {
        /// <summary>
        /// Bottom to top. A panel appears at most once, because Show removes it before adding it
        /// again.
        /// </summary>
        private readonly List<IUITransitable> history = new List<IUITransitable>();

        private IUITransitable Topmost
        {
            get { return history.Count > 0 ? history[history.Count - 1] : null; }
        }

        /// <summary>
        /// Example: history [A, B]. Show(C, pushState) disables B and leaves [A, B, C]; A is
        /// deactivated at once, and B is deactivated only after C's transition ends. With
        /// replaceState, B is hidden at once instead, and A is deactivated.
        /// </summary>
        public override void Show(IUITransitable panel, RouterHistoryMode mode, UITransitionConfig config)
        {
            if (panel == null)
            {
                return;
            }
            IUITransitable covered = Topmost;
            // Showing the current top again only refreshes it. Its hooks and transition do not run
            // a second time.
            if (covered == panel)
            {
                panel.OnUIRefresh();
                return;
            }
            if (covered != null)
            {
                covered.OnUIDisable();
                if (mode == RouterHistoryMode.replaceState)
                {
                    history.Remove(covered);
                    covered.OnUIHide();
                    SetActive(covered, false);
                    covered = null;
                }
            }
            // A panel already lower in the history moves to the top instead of being listed twice.
            history.Remove(panel);
            history.Add(panel);
            // Panels under the one being covered (or under the new one, when it replaced the top)
            // are out of sight already.
            int stillShown = covered != null ? 2 : 1;
            for (int i = 0; i < history.Count - stillShown; i++)
            {
                SetActive(history[i], false);
            }
            SetActive(panel, true);
            panel.OnUIEnable();
            panel.OnUIShow();
            // A slide-on-top config leaves the covered panel active under the new one.
            bool keepCovered = config is UITransitionSlideOnTop.Config;
            PlayTransition(panel, config, () =>
            {
                // The covered panel stays active if it has since been hidden or has come back to
                // the top during the transition.
                if (covered != null && !keepCovered && history.Contains(covered) && Topmost != covered)
                {
                    SetActive(covered, false);
                }
                panel.OnUITransitionComplete();
            });
        }

        public override void Hide(IUITransitable panel, UITransitionConfig config)
        {
            if (panel == null || !history.Contains(panel))
            {
                return;
            }
            bool wasTopmost = Topmost == panel;
            history.Remove(panel);
            panel.OnUIDisable();
            // Only hiding the top panel gives the screen back. Hiding a lower entry changes
            // nothing that is shown.
            IUITransitable uncovered = wasTopmost ? Topmost : null;
            if (uncovered != null)
            {
                SetActive(uncovered, true);
                uncovered.OnUIEnable();
                uncovered.OnUIRefresh();
            }
            PlayTransition(panel, config, () =>
            {
                // If the panel was shown again before its transition ended, it is left shown.
                if (!history.Contains(panel))
                {
                    panel.OnUIHide();
                    SetActive(panel, false);
                }
            });
        }

        public override void HideTopmost(UITransitionConfig config)
        {
            Hide(Topmost, config);
        }

        public override void HideAll()
        {
            for (int i = history.Count - 1; i >= 0; i--)
            {
                IUITransitable panel = history[i];
                // Only the top panel was enabled, so it is the only one disabled; every panel gets
                // its hide hook.
                if (i == history.Count - 1)
                {
                    panel.OnUIDisable();
                }
                panel.OnUIHide();
                SetActive(panel, false);
            }
            history.Clear();
        }

        private static void PlayTransition(IUITransitable panel, UITransitionConfig config, Action onComplete)
        {
            UITransition transition = null;
            if (config != null)
            {
                // Each transition type is registered the first time it is used. Later calls return
                // false and change nothing.
                Registry.transitionRegistry.RegisterTransition(config.TransitionType);
                transition = Registry.transitionRegistry[config.TransitionType];
            }
            // With no config, or a type that cannot be registered, the completion runs at once,
            // before Show or Hide returns.
            if (transition == null)
            {
                onComplete();
                return;
            }
            transition.Play(panel, config, onComplete);
        }

        private static void SetActive(IUITransitable panel, bool active)
        {
            // Panels that are not components have no object to switch. An object already in the
            // wanted state is left alone.
            Component component = panel as Component;
            if (component != null && component.gameObject.activeSelf != active)
            {
                component.gameObject.SetActive(active);
            }
        }
    }
}
