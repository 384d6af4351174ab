// Stand-in for DOTween's Sequence (the DOTween plug-in is a host these machines lack): a plain
// timeline of tweens, callbacks and intervals. A tween put into it stops running by itself; the
// sequence runs it when its place on the timeline is reached.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float at;
            public Tween tween;
        }

        /// A point of the timeline that calls back.
        private sealed class CallbackTween : Tween
        {
            private readonly TweenCallback mCallback;

            public CallbackTween(TweenCallback callback)
            {
                mCallback = callback;
            }

            protected override void Begin()
            {
            }

            protected override void ApplyEnd()
            {
                Fire(mCallback);
            }

            protected override void ApplyStart()
            {
            }
        }

        private readonly List<Item> mItems = new List<Item>();
        private float mLastAt;
        private int mPass;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        /// At the place of the tween appended or inserted last.
        public Sequence Join(Tween t)
        {
            float at = mLastAt;
            Insert(at, t);
            return this;
        }

        /// <summary>
        /// Unlike DOTween, which refuses to add a tween that already sits in a sequence, or to add
        /// to a sequence that has started, this stub adds the tween in either case.
        /// </summary>
        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || t == this)
            {
                return this;
            }
            DOTween.Unregister(t);
            t.owner = this;
            t.isPlaying = true;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            var item = new Item();
            item.at = atPosition;
            item.tween = t;
            // Stable order by place on the timeline.
            int index = mItems.Count;
            while (index > 0 && mItems[index - 1].at > atPosition)
            {
                --index;
            }
            mItems.Insert(index, item);
            mLastAt = atPosition;
            duration = Mathf.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            float at = duration;
            Insert(at, new CallbackTween(callback));
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            Insert(atPosition, new CallbackTween(callback));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        protected override void Begin()
        {
            mPass = 0;
        }

        protected override void AdvanceChildren()
        {
            float t = elapsed - delay;
            if (t < 0f)
            {
                return;
            }
            int passes = loops < 0 ? int.MaxValue : Mathf.Max(loops, 1);
            while (true)
            {
                float local = duration > 0f ? t - mPass * duration : t;
                RunUpTo(local);
                if (killed || duration <= 0f || local < duration || mPass + 1 >= passes)
                {
                    return;
                }
                // The pass is over: the next one starts from the start state.
                ++mPass;
                ResetChildren();
            }
        }

        private void RunUpTo(float local)
        {
            for (int i = 0; i < mItems.Count && !killed; ++i)
            {
                Item item = mItems[i];
                Tween child = item.tween;
                if (child.killed || child.completed || local < item.at)
                {
                    continue;
                }
                float dt = local - item.at - child.elapsed;
                child.Advance(Mathf.Max(dt, 0f));
            }
        }

        protected override void ApplyEnd()
        {
            for (int i = 0; i < mItems.Count; ++i)
            {
                mItems[i].tween.Finish();
            }
        }

        protected override void ApplyStart()
        {
            for (int i = mItems.Count - 1; i >= 0; --i)
            {
                Tween child = mItems[i].tween;
                if (child.started)
                {
                    child.Reset(true);
                }
            }
        }

        protected override void ResetChildren()
        {
            for (int i = mItems.Count - 1; i >= 0; --i)
            {
                mItems[i].tween.Reset(true);
            }
        }

        internal override void KillChildren()
        {
            for (int i = 0; i < mItems.Count; ++i)
            {
                mItems[i].tween.KillNow();
            }
        }
    }
}
