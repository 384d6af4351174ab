// Stand-in for DOTween's control methods (the DOTween plug-in is a host these machines lack).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.isPlaying = true;
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && !t.killed)
            {
                t.isPlaying = false;
            }
            return t;
        }

        /// Jumps to the end state and calls back as at the end.
        public static void Complete(this Tween t)
        {
            if (t != null && !t.killed)
            {
                t.Finish();
            }
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (complete)
            {
                t.Finish();
            }
            t.KillNow();
        }

        /// Back to the start state and playing again.
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t != null && !t.killed)
            {
                t.Reset(true);
            }
        }

        /// Back to the start state and paused.
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t != null && !t.killed)
            {
                t.Reset(false);
            }
        }
    }
}
