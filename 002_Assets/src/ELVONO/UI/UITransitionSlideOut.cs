/*
 * Takes a panel out to the given side.
 */
using System;

namespace ELVONO.UI
{
    /// <summary>
    /// Differs from the two sliding-in transitions only in SlidesIn.
    /// </summary>
    public class UITransitionSlideOut : UITransitionSlide
    {
        /// <summary>
        /// `new` hides the base Config, so UITransitionSlideOut.Config names this type, whose
        /// TransitionType points to this class.
        /// </summary>
        public new class Config : UITransitionSlide.Config
        {
            public Config(float duration, SlideDirection direction) : base(duration, direction)
            {
            }

            public override Type TransitionType
            {
                get { return typeof(UITransitionSlideOut); }
            }
        }

        protected override bool SlidesIn
        {
            // False marks this as the outgoing kind.
            get { return false; }
        }
    }
}
