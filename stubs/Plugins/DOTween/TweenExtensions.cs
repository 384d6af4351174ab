// Stand-in for DOTween's play, pause and kill methods (the DOTween plug-in is a host these machines
// lack). As there, a kill of no tween does nothing.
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
    }
}
