// Stand-in for DOTween's TweenerCore (the DOTween plug-in is a host these machines lack): a
// tween of one value reached through a getter and a setter. The end value may be worked out from
// the start value (shakes end where they began, an alpha tween keeps the colour).
using System;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal readonly DOGetter<T1> getter;
        internal readonly DOSetter<T1> setter;
        internal T2 endValue;
        internal Func<T1, T1> endFromStart;

        private T1 mStart;
        private bool mHasStart;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        private T1 EndOf(T1 start)
        {
            if (endFromStart != null)
            {
                return endFromStart(start);
            }
            return (T1)(object)endValue;
        }

        protected override void Begin()
        {
            mStart = getter();
            mHasStart = true;
        }

        protected override void ApplyEnd()
        {
            setter(EndOf(mHasStart ? mStart : getter()));
        }

        protected override void ApplyStart()
        {
            if (mHasStart)
            {
                setter(mStart);
            }
        }
    }
}
