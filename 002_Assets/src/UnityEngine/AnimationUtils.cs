/*
 * Animator and particle extensions that find clips by name and estimate how long an animation or
 * particle effect plays.
 */
using System;
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public static class AnimationUtils
    {

        public static AnimationClip GetState(this Animator animator, string stateName)
        {

            // Matches clip names, not state names; the first clip with that name wins, and no
            // match throws.
            var anim = animator.runtimeAnimatorController.animationClips.FirstOrDefault(elem => elem.name == stateName);
            if (anim == null)
            {
                throw new Exception("No state found!");
            }
            return anim;
        }

        public static float GetAnimationStateLength(this Animator animator, string stateName)
        {
            var anim = animator.GetState(stateName);
            return anim.length;
        }

        public static float GetParticlesAnimationLength(this ParticleSystem particleSystem)
        {
            // Sums duration, start delay and particle lifetime, so 2 + 0.5 + 1 gives 3.5 seconds.
            return particleSystem.main.duration + particleSystem.main.startDelayMultiplier + particleSystem.main.startLifetimeMultiplier;
        }
    }
}
