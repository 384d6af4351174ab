// Stand-in for DOTween's play and pause methods (the DOTween plug-in is a host these machines lack).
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
    }
}
