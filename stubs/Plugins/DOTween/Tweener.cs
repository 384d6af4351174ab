// Stand-in for DOTween's Tweener (the DOTween plug-in is a host these machines lack): a tween
// of one value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
