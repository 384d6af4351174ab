/*
 * Base of the slide transitions: moves the panel's RectTransform between its place and a place one
 * panel width or height off the given side, over the config's duration.
 */
using System;
using System.Collections;
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI
{
    public abstract class UITransitionSlide : UITransition
    {
        public enum SlideDirection
        {
            left,
            right,
            top,
            bottom
        }

        /// <summary>
        /// Both SlidesIn and the direction decide the motion. OffScreen falls back to the right
        /// when it is given no Config.
        /// </summary>
        public abstract class Config : UITransitionConfig
        {
            public SlideDirection direction;

            protected Config(float duration, SlideDirection direction) : base(duration)
            {
                this.direction = direction;
            }
        }

        /// <summary>
        /// True when the panel comes in from the side, false when it leaves to it.
        /// </summary>
        protected abstract bool SlidesIn { get; }

        /// <summary>
        /// Plays the slide as a coroutine on the panel itself.
        /// </summary>
        public override void Play(IUITransitable panel, UITransitionConfig config, Action onComplete)
        {
            Config slideConfig = config as Config;
            MonoBehaviour behaviour = panel as MonoBehaviour;
            RectTransform rect = panel.rect;
            // Coroutines cannot run on an inactive object, and a zero duration has nothing to
            // animate. In those cases, or when the config or panel has the wrong type, the panel
            // jumps to its end position and onComplete runs at once.
            if (slideConfig == null || behaviour == null || rect == null || slideConfig.duration <= 0f
                || !behaviour.gameObject.activeInHierarchy)
            {
                if (rect != null)
                {
                    rect.anchoredPosition = SlidesIn ? Vector2.zero : OffScreen(rect, slideConfig);
                }
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            behaviour.StartCoroutine(Slide(rect, slideConfig, onComplete));
        }

        private IEnumerator Slide(RectTransform rect, Config config, Action onComplete)
        {
            // Sliding in goes from off screen to the panel's place (0, 0); sliding out goes the
            // other way.
            Vector2 from = SlidesIn ? OffScreen(rect, config) : Vector2.zero;
            Vector2 to = SlidesIn ? Vector2.zero : OffScreen(rect, config);
            float time = 0f;
            rect.anchoredPosition = from;
            while (time < config.duration)
            {
                yield return null;
                time += Time.deltaTime;
                // Example: duration 0.25 and time 0.1 put the panel 40% of the way. The clamp
                // stops a long last frame from overshooting.
                rect.anchoredPosition = Vector2.Lerp(from, to, Mathf.Clamp01(time / config.duration));
            }
            // Snaps exactly to the end, since the last frame's time rarely lands on the duration.
            rect.anchoredPosition = to;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// One full panel size toward the side, in anchored units. Example: width 1080 sliding left
        /// gives (-1080, 0). Top is +height because y points up in uGUI.
        /// </summary>
        private static Vector2 OffScreen(RectTransform rect, Config config)
        {
            SlideDirection direction = config != null ? config.direction : SlideDirection.right;
            float width = rect.rect.width;
            float height = rect.rect.height;
            switch (direction)
            {
                case SlideDirection.left:
                    return new Vector2(-width, 0f);
                case SlideDirection.top:
                    return new Vector2(0f, height);
                case SlideDirection.bottom:
                    return new Vector2(0f, -height);
                default:
                    return new Vector2(width, 0f);
            }
        }
    }
}
