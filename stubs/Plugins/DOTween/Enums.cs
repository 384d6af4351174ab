// Stand-in for DOTween's enums (the DOTween plug-in is a host these machines lack). Easing names
// are kept; the stand-in has no curves, a tween jumps to its end value when its time is up.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        InOutQuad,
        InCubic,
        OutCubic,
        InExpo,
        InOutExpo,
        InBack,
        OutBack,
        OutElastic,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
    }

    public enum PathType
    {
        Linear,
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    /// The stand-in's tweens take no plug-in options.
    public struct NoOptions
    {
    }
}
