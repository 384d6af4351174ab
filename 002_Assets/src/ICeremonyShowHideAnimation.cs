/*
 * Show and hide animations, each taking a duration and a callback.
 */
using System;

public interface ICeremonyShowHideAnimation {
    void PlayShowInAnimation(float duration, Action callback);
    void PlayHideOutAnimation(float duration, Action callback);
}
