// Stand-in for DOTween's path tween (the DOTween plug-in is a host these machines lack): the
// target steps from one path point to the next, the points evenly spread over the duration,
// and each point reached is told to OnWaypointChange; it ends on the last point.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class PathTweener : TweenerCore<Vector3, Vector3, NoOptions>
    {
        private readonly Vector3[] mPoints;
        private int mReached = -1;

        public PathTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] path, float duration)
            : base(getter, setter, path != null && path.Length > 0 ? path[path.Length - 1] : getter(), duration)
        {
            mPoints = path ?? new Vector3[0];
        }

        protected override void Begin()
        {
            mReached = -1;
            base.Begin();
        }

        protected override void AdvanceChildren()
        {
            if (mPoints.Length == 0)
            {
                return;
            }
            float part = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
            int index = mPoints.Length == 1 ? 0 : Mathf.FloorToInt(part * (mPoints.Length - 1));
            ReachUpTo(index);
        }

        protected override void ApplyEnd()
        {
            ReachUpTo(mPoints.Length - 1);
            base.ApplyEnd();
        }

        private void ReachUpTo(int index)
        {
            while (mReached < index && !killed)
            {
                ++mReached;
                setter(mPoints[mReached]);
                if (onWaypointChange != null)
                {
                    onWaypointChange(mReached);
                }
            }
        }
    }
}
