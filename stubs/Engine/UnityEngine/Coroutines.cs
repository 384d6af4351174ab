// Stand-in for the Unity engine's coroutines and yield instructions, run by the host's frame loop
// (the engine is a host these machines lack).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntilTime;
        internal bool m_Done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// In this stub a coroutine yielding this is treated like any unrecognised yield value and
    /// resumes on the next frame's pass. Unity resumes it after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntil = -1;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_WaitUntil < 0) m_WaitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_WaitUntil) return true;
                m_WaitUntil = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return !m_Predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }

        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        bool m_CompletedSent;
        Action<AsyncOperation> m_Completed;

        public virtual bool isDone { get; internal set; }

        /// <summary>
        /// Only 0 or 1 here. Unity reports intermediate values while the operation runs.
        /// </summary>
        public virtual float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>
        /// Only stored here and never consulted, so it holds nothing back. It starts false, whereas
        /// Unity's starts true and, when false, stops a scene load before activation.
        /// </summary>
        public bool allowSceneActivation { get; set; }

        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_CompletedSent) value(this);
                else
                {
                    m_Completed += value;
                    HostLoop.WatchOperation(this);
                }
            }
            remove { m_Completed -= value; }
        }

        // Called by the frame loop; true once the completed event went out.
        internal bool PollCompleted()
        {
            if (m_CompletedSent) return true;
            if (!isDone) return false;
            m_CompletedSent = true;
            if (m_Completed != null) m_Completed(this);
            return true;
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine up to its next wait.
        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Owner.m_Destroyed || c.m_Stack.Count == 0)
                {
                    Finish(c);
                    return;
                }
                var top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                var current = top.Current;
                var nested = current as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                c.m_Wait = current;
                c.m_WaitFrame = Time.frameCount;
                var seconds = current as WaitForSeconds;
                if (seconds != null) c.m_WaitUntilTime = Time.time + seconds.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Stack.Clear();
            s_Running.Remove(c);
        }

        static bool IsReady(Coroutine c, bool endOfFrame)
        {
            var w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            var waited = c.m_Wait as Coroutine;
            if (waited != null) return waited.m_Done;
            var op = w as AsyncOperation;
            if (op != null) return op.isDone;
            if (Time.frameCount <= c.m_WaitFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_WaitUntilTime;
            return true;
        }

        // One pass of the frame loop over the waiting coroutines.
        internal static void Run(bool endOfFrame)
        {
            foreach (var c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed)
                {
                    Finish(c);
                    continue;
                }
                if (IsReady(c, endOfFrame)) Step(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && routine.m_Owner == owner) Finish(routine);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in s_Running.ToArray())
            {
                if (c.m_Owner == owner && c.m_Routine == routine) Finish(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (var c in s_Running.ToArray())
            {
                if (c.m_Owner == owner && c.m_MethodName == methodName) Finish(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in s_Running.ToArray())
            {
                if (c.m_Owner == owner) Finish(c);
            }
        }
    }
}
