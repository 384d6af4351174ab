// Stand-in for DOTween's DOTween class (the DOTween plug-in is a host these machines lack):
// makes tweens and sequences, and finds running ones by id or target. The tweens that run on
// their own are moved on each frame by a hidden runner object made on first use.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> sActive = new List<Tween>();
        private static DOTweenComponent sRunner;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static TweenerCore<T, T, NoOptions> To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
        {
            return new TweenerCore<T, T, NoOptions>(getter, setter, endValue, duration);
        }

        /// Tweens the alpha of a colour only.
        public static TweenerCore<Color, Color, NoOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var tween = new TweenerCore<Color, Color, NoOptions>(getter, setter, getter(), duration);
            tween.endFromStart = c => new Color(c.r, c.g, c.b, endValue);
            return tween;
        }

        /// Kills the running tweens whose id or target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in Matching(targetOrId))
            {
                if (complete)
                {
                    t.Finish();
                }
                t.KillNow();
                ++count;
            }
            return count;
        }

        /// Whether a running tween has targetOrId as its id or target.
        public static bool IsTweening(object targetOrId)
        {
            return Matching(targetOrId).Exists(t => t.isPlaying && !t.completed);
        }

        public static int Pause(object targetOrId)
        {
            int count = 0;
            foreach (Tween t in Matching(targetOrId))
            {
                if (t.isPlaying)
                {
                    t.isPlaying = false;
                    ++count;
                }
            }
            return count;
        }

        private static List<Tween> Matching(object targetOrId)
        {
            var list = new List<Tween>();
            if (targetOrId == null)
            {
                return list;
            }
            foreach (Tween t in sActive.ToArray())
            {
                if (!t.killed && (Equals(targetOrId, t.id) || Equals(targetOrId, t.target)))
                {
                    list.Add(t);
                }
            }
            return list;
        }

        internal static void Register(Tween t)
        {
            sActive.Add(t);
            if (sRunner == null)
            {
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                sRunner = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Unregister(Tween t)
        {
            sActive.Remove(t);
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in sActive.ToArray())
            {
                if (t.owner != null)
                {
                    continue;
                }
                try
                {
                    t.Advance(dt);
                }
                catch (System.Exception e)
                {
                    // As DOTween's safe mode: a tween whose target or callback fails is killed and
                    // the frame goes on.
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e);
                    t.KillNow();
                }
            }
        }
    }
}
