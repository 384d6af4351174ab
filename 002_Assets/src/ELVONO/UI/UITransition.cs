/*
 * Moves a panel when the router shows or hides it. onComplete runs once the move has finished.
 */
using System;
using ELVONO.UI.Core;

namespace ELVONO.UI
{
    public abstract class UITransition
    {
        public abstract void Play(IUITransitable panel, UITransitionConfig config, Action onComplete);
    }
}
