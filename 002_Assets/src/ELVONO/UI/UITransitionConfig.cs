/*
 * Settings of one panel transition: how long it runs. Each transition declares its own Config
 * subclass, and the router finds the transition that plays a config by TransitionType.
 */
using System;

namespace ELVONO.UI
{
    public abstract class UITransitionConfig
    {
        public float duration;

        protected UITransitionConfig(float duration)
        {
            this.duration = duration;
        }

        /// <summary>
        /// The UITransition type that plays this config.
        /// </summary>
        public abstract Type TransitionType { get; }
    }
}
