/*
 * Runs one action after a delay, on a coroutine owned by the TimerDispatcher instance. The end
 * time is fixed when the listener is built, so long delays count from construction rather than
 * from Start. Start first stops any running coroutine, so calling it again never leaves two
 * running. Once the action has run, the coroutine clears its own handle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Assets.Entities;

namespace Assets.Arch.Interop.Timers
{
    public class TimerListener
    {
        private static WaitForSeconds _pause = new WaitForSeconds(.5F);

        public TimerListener(double time, Action action) : this((float)time, action)
        {
        }
        
        private Coroutine _coroutine;
        private float _endTime;
        private float _delayTime;
        private Action _goalAction;
        private MonoBehaviour _coroutineOwnerScript;

        private TimerListener(float delayInSeconds, Action action)
        {
            this._delayTime = delayInSeconds;
            this._endTime = Time.realtimeSinceStartup + delayInSeconds;
            this._goalAction = action;
            this._coroutineOwnerScript = TimerDispatcher.Instance;
        }

        public void Start()
        {
            Stop();

            if (_coroutine == null)
            {
                _coroutine = this._coroutineOwnerScript.StartCoroutine(RoutineBody());
            }
        }

        public void Stop()
        {
            if (_coroutine != null)
            {
                this._coroutineOwnerScript.StopCoroutine(this._coroutine);
                _coroutine = null;
            }
        }

        private IEnumerator RoutineBody()
        {
            // Delays of up to 1.5 s use a single WaitForSeconds. Longer ones poll
            // realtimeSinceStartup every half second, so a 3 s delay checks about six times and
            // fires up to roughly 0.5 s after the end time.
            if (_delayTime <= 1.5f)
            {
                yield return new WaitForSeconds(this._delayTime);
            }
            else
            {
                while (Time.realtimeSinceStartup < this._endTime)
                {
                    yield return _pause;
                }
            }

            if (this._goalAction != null)
            {
                this._goalAction();
            }

            Stop();
        }
    }
}
