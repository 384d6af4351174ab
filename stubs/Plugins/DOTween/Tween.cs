// Stand-in for DOTween's Tween (the DOTween plug-in is a host these machines lack): something
// that runs for its delay plus its duration times its loops on the frame clock, then completes:
// it takes its end state (the start state after an even number of yoyo loops) and calls back.
// Infinite loops (-1) never complete. No easing: nothing moves in between.
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public object id;
        public object target;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;

        internal TweenCallback onStart;
        internal TweenCallback onPlay;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;
        internal TweenCallback<int> onWaypointChange;

        internal Sequence owner;
        internal float elapsed;
        internal bool isPlaying = true;
        internal bool played;
        internal bool started;
        internal bool completed;
        internal bool killed;

        protected Tween()
        {
            DOTween.Register(this);
        }

        /// The whole run: the delay once, then the loops; infinite for loops of -1.
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * Mathf.Max(loops, 1); }
        }

        internal bool EndsAtStart
        {
            get { return loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0; }
        }

        /// Moves the clock on by dt and does what the new time has reached.
        internal void Advance(float dt)
        {
            if (killed || completed || !isPlaying)
            {
                return;
            }
            if (!played)
            {
                played = true;
                Fire(onPlay);
                if (killed)
                {
                    return;
                }
            }
            elapsed += dt;
            if (!started && elapsed >= delay)
            {
                started = true;
                Begin();
                Fire(onStart);
                if (killed)
                {
                    return;
                }
            }
            if (started)
            {
                AdvanceChildren();
            }
            Fire(onUpdate);
            if (!killed && elapsed >= FullDuration)
            {
                Finish();
            }
        }

        #region Control

        /// Jumps to the end state and calls back as at the end.
        public void Complete()
        {
            Complete(true);
        }

        public void Complete(bool withCallbacks)
        {
            if (!killed)
            {
                Finish(withCallbacks);
            }
        }

        /// Back to the start state and playing again.
        public void Restart(bool includeDelay = true)
        {
            if (!killed)
            {
                Reset(true);
            }
        }

        /// Back to the start state and paused.
        public void Rewind(bool includeDelay = true)
        {
            if (!killed)
            {
                Reset(false);
            }
        }

        #endregion

        internal void Finish()
        {
            Finish(true);
        }

        /// Takes the end state at once and calls back (when asked) as at the end of the run.
        internal void Finish(bool withCallbacks)
        {
            if (completed || killed)
            {
                return;
            }
            if (!played)
            {
                played = true;
                if (withCallbacks)
                {
                    Fire(onPlay);
                }
            }
            if (!started)
            {
                started = true;
                Begin();
                if (withCallbacks)
                {
                    Fire(onStart);
                }
            }
            completed = true;
            if (float.IsInfinity(FullDuration))
            {
                elapsed = delay + duration;
            }
            else
            {
                elapsed = FullDuration;
            }
            if (EndsAtStart)
            {
                ApplyStart();
            }
            else
            {
                ApplyEnd();
            }
            if (withCallbacks)
            {
                Fire(onComplete);
            }
            if (autoKill && owner == null)
            {
                KillNow();
            }
        }

        internal void KillNow()
        {
            if (killed)
            {
                return;
            }
            killed = true;
            isPlaying = false;
            KillChildren();
            Fire(onKill);
            DOTween.Unregister(this);
        }

        /// Back to the start state, not started, playing or paused.
        internal void Reset(bool play)
        {
            if (started)
            {
                ApplyStart();
            }
            elapsed = 0f;
            played = false;
            started = false;
            completed = false;
            isPlaying = play;
            ResetChildren();
        }

        protected static void Fire(TweenCallback callback)
        {
            if (callback != null)
            {
                callback();
            }
        }

        /// Notes the start state when the run begins.
        protected abstract void Begin();

        protected abstract void ApplyEnd();

        protected abstract void ApplyStart();

        protected virtual void AdvanceChildren()
        {
        }

        protected virtual void ResetChildren()
        {
        }

        internal virtual void KillChildren()
        {
        }
    }
}
