/*
 * Brings a panel in from the given side over the one below, which stays shown.
 */
using System;

namespace ELVONO.UI
{
    public class UITransitionSlideOnTop : UITransitionSlide
    {
        public new class Config : UITransitionSlide.Config
        {
            public Config(float duration, SlideDirection direction) : base(duration, direction)
            {
            }

            public override Type TransitionType
            {
                get { return typeof(UITransitionSlideOnTop); }
            }
        }

        protected override bool SlidesIn
        {
            get { return true; }
        }
    }
}
