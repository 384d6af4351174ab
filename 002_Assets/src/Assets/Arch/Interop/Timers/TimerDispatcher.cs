/*
 * Schedules delayed actions. A positive delay wraps the action in a started TimerListener whose
 * coroutine runs on this dispatcher, which keeps every listener so they can be stopped one at a
 * time or all together. A zero or negative delay runs the action at once, and a null action only
 * logs a debug message.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using System.Threading;

namespace Assets.Arch.Interop.Timers
{
    public class TimerDispatcher : MonoSingleton<TimerDispatcher>
    {
        private List<TimerListener> _listeners = new List<TimerListener>();

        /// <summary>
        /// Returns the running listener, or null when the action ran at once or was null; keep the
        /// result to cancel it through RemoveListener.
        /// </summary>
        public TimerListener AddListner(double time, Action action)
        {
            TimerListener listener = null;
            bool result = true;

            if (action != null)
            {
                if (time > 0)
                {
                    listener = new TimerListener(time, () =>
                    {
                        try
                        {
                            action();
                        }
                        finally
                        {
                            lock (_listeners)
                            {
                                _listeners.Remove(listener);
                            }
                        }
                    });
                    listener.Start();
                    lock (_listeners)
                    {
                        _listeners.Add(listener);
                    }
                    if (listener != null)
                    {
                        result = false;
                    }
                } else
                {
                    action();
                    result = false;
                }

            }

            if (result) SystemInformationController.Debug("Timer can't be created for action " + (action != null ? action.Method.Name : "null"));

            return listener;
        }

        public void RemoveListener(TimerListener listener)
        {
            if (listener != null)
            {
                listener.Stop();
                _listeners.Remove(listener);
            }
        }

        public void RemoveAllListeners()
        {
            if (_listeners != null)
            {
                // Each listener is stopped before it is dropped, so no pending action fires later.
                while (_listeners.Count > 0)
                {
                    _listeners [0].Stop();
                    _listeners.RemoveAt(0);
                }
            }
        }
    }
}
