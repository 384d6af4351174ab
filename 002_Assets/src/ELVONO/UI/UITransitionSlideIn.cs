/*
 * Brings a panel in from the given side; the panel below is hidden once it has arrived.
 */
using System;

namespace ELVONO.UI
{
    public class UITransitionSlideIn : UITransitionSlide
    {
        public new class Config : UITransitionSlide.Config
        {
            public Config(float duration, SlideDirection direction) : base(duration, direction)
            {
            }

            public override Type TransitionType
            {
                get { return typeof(UITransitionSlideIn); }
            }
        }

        protected override bool SlidesIn
        {
            get { return true; }
        }
    }
}
