// Stand-in for DOTween's shortcut methods on Unity types (the DOTween plug-in is a host these
// machines lack): each makes a tween whose target is the object, ending at the given value.
// Shakes end where they began; a jump ends at its end point; a path steps from point to point.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        #region Transform

        /// <summary>
        /// Here and in the other moves and jumps, snapping is taken and not used, whereas in
        /// DOTween it snaps the tweened values to integers.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, NoOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.position, x => target.position = x, target.position, duration);
            t.endFromStart = p => new Vector3(p.x, endValue, p.z);
            return Target(t, target);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.localPosition, x => target.localPosition = x, target.localPosition, duration);
            t.endFromStart = p => new Vector3(endValue, p.y, p.z);
            return Target(t, target);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            var t = DOTween.To(() => target.localPosition, x => target.localPosition = x, target.localPosition, duration);
            t.endFromStart = p => new Vector3(p.x, endValue, p.z);
            return Target(t, target);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.localScale, x => target.localScale = x, target.localScale, duration);
            t.endFromStart = s => new Vector3(s.x, endValue, s.z);
            return Target(t, target);
        }

        /// <summary>
        /// The mode is not used here, whereas in DOTween it sets how the rotation turns, for
        /// example whether it may go beyond 360 degrees.
        /// </summary>
        public static TweenerCore<Quaternion, Vector3, NoOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var t = new TweenerCore<Quaternion, Vector3, NoOptions>(() => target.rotation, x => target.rotation = x, endValue, duration);
            t.endFromStart = r => Quaternion.Euler(endValue);
            return Target(t, target);
        }

        /// <summary>
        /// This is only a move to the end value: jumpPower and numJumps are not used, whereas
        /// DOTween adds the up-and-down arcs of the jumps on the Y axis.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Sequence s = DOTween.Sequence();
            s.Append(DOMove(target, endValue, duration, snapping));
            s.target = target;
            return s;
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Sequence s = DOTween.Sequence();
            s.Append(DOLocalMove(target, endValue, duration, snapping));
            s.target = target;
            return s;
        }

        /// <summary>
        /// The path type, mode, resolution and gizmo colour are not used, so the target steps
        /// straight from point to point.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, NoOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return Target(new PathTweener(() => target.position, x => target.position = x, path, duration), target);
        }

        /// <summary>
        /// Here and in the camera's DOShakePosition, strength, vibrato, randomness and fadeOut are
        /// not used and the target never leaves its start value, whereas DOTween shakes it.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, NoOptions> DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            var t = DOTween.To(() => target.localScale, x => target.localScale = x, target.localScale, duration);
            t.endFromStart = s => s;
            return Target(t, target);
        }

        #endregion

        #region Camera, SpriteRenderer

        public static TweenerCore<Vector3, Vector3, NoOptions> DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            Transform tr = target.transform;
            var t = DOTween.To(() => tr.localPosition, x => tr.localPosition = x, tr.localPosition, duration);
            t.endFromStart = p => p;
            return Target(t, target);
        }

        public static TweenerCore<Color, Color, NoOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, x => target.color = x, endValue, duration), target);
        }

        #endregion

        /// Kills the tweens whose target is this object; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        private static T Target<T>(T tween, object target) where T : Tween
        {
            tween.target = target;
            return tween;
        }
    }
}
