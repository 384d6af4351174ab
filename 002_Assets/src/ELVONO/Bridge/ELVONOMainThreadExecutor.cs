/*
 * Runs work handed over by the native callbacks (which may arrive on any thread) on Unity's main
 * thread: Queue stores the action under a lock, and the executor's object runs everything stored
 * on its next Update, in the order it was queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.Bridge
{
    internal class ELVONOMainThreadExecutor : MonoBehaviour
    {
        private static readonly object _lock = new object();
        private static readonly List<Action> _queue = new List<Action>();
        private static ELVONOMainThreadExecutor s_instance = null;

        /// <summary>
        /// Creates the executor's object once; later calls change nothing.
        /// </summary>
        public static void Init()
        {
            if (s_instance != null)
            {
                return;
            }
            GameObject go = new GameObject("ELVONOMainThreadExecutor");
            DontDestroyOnLoad(go);
            s_instance = go.AddComponent<ELVONOMainThreadExecutor>();
        }

        public static void Queue(Action action)
        {
            if (action == null)
            {
                return;
            }
            lock (_lock)
            {
                _queue.Add(action);
            }
        }

        void Update()
        {
            List<Action> actions;
            lock (_lock)
            {
                if (_queue.Count == 0)
                {
                    return;
                }
                actions = new List<Action>(_queue);
                _queue.Clear();
            }
            foreach (Action action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
            }
        }
    }
}
