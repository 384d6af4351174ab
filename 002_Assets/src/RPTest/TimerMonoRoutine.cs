/*
 * Start always stops any running coroutine first, so at most one Routine runs for each instance.
 * It starts nothing while the owner is missing or inactive in the hierarchy, because Unity does
 * not start coroutines on inactive objects. The coroutine handle is the only state that Start,
 * Stop and Routine share. The routine clears the handle itself when its stop condition ends the
 * loop.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RPTest
{
    /// <summary>
    /// Повторяющийся таймер на корутине владельца: каждые interval секунд вызывает действие,
    /// пока не выполнится условие остановки (проверяется после вызова) или не вызван Stop.
    /// </summary>
    public class TimerMonoRoutine
    {
        private readonly float _interval;
        private readonly Action _onTick;
        private readonly MonoBehaviour _owner;
        private readonly Func<bool> _stopCondition;
        private Coroutine _coroutine;

        public TimerMonoRoutine(float interval, Action onTick, MonoBehaviour owner, Func<bool> stopCondition = null)
        {
            _interval = interval;
            _onTick = onTick;
            _owner = owner;
            _stopCondition = stopCondition;
        }

        public void Start()
        {
            Stop();
            if (_owner != null && _owner.gameObject.activeInHierarchy)
            {
                _coroutine = _owner.StartCoroutine(Routine());
            }
        }

        public void Stop()
        {
            if (_coroutine != null)
            {
                // If the owner is gone, only the handle is cleared.
                if (_owner != null)
                {
                    _owner.StopCoroutine(_coroutine);
                }
                _coroutine = null;
            }
        }

        private IEnumerator Routine()
        {
            // One WaitForSeconds is reused on every pass, so the interval is fixed at
            // construction. The first tick comes one interval after Start, not at once.
            WaitForSeconds delay = new WaitForSeconds(_interval);
            while (true)
            {
                yield return delay;
                if (_onTick != null)
                {
                    _onTick();
                }
                // The condition is checked after each tick, so the action runs at least once per
                // start even if the condition already holds, unless Stop comes first.
                if (_stopCondition != null && _stopCondition())
                {
                    break;
                }
            }
            _coroutine = null;
        }
    }
}
