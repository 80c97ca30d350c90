// Stand-in for Unity's coroutine types (engine): YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, and the scheduler that runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A yield value that keeps the coroutine waiting while keepWaiting is true (checked once a frame).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind { None, Frame, Seconds, EndOfFrame, Async, Routine }

        internal MonoBehaviour _owner;
        internal readonly List<IEnumerator> _stack = new List<IEnumerator>();
        internal bool _done;
        internal WaitKind _wait;
        internal int _yieldFrame;
        internal float _resumeAt;
        internal AsyncOperation _async;
        internal Coroutine _other;

        internal Coroutine()
        {
        }
    }

    // Runs coroutines at the points of the frame where the engine resumes them.
    internal static class Coroutines
    {
        private static List<Coroutine> s_running = new List<Coroutine>();
        private static List<Coroutine> s_endOfFrame = new List<Coroutine>();

        internal static void Reset()
        {
            foreach (Coroutine c in s_running) Finish(c);
            s_running = new List<Coroutine>();
            s_endOfFrame = new List<Coroutine>();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c._owner = owner;
            c._stack.Add(routine);
            owner._coroutines++;
            s_running.Add(c);
            Advance(c);
            return c;
        }

        // Stops every coroutine of a behaviour (its object was deactivated or destroyed).
        internal static void StopAll(MonoBehaviour owner)
        {
            if (owner._coroutines == 0) return;
            foreach (Coroutine c in s_running)
            {
                if (!c._done && ReferenceEquals(c._owner, owner)) Finish(c);
            }
        }

        private static void Finish(Coroutine c)
        {
            if (c._done) return;
            c._owner._coroutines--;
            c._done = true;
            c._stack.Clear();
            c._async = null;
            c._other = null;
        }

        private static bool OwnerAlive(Coroutine c)
        {
            MonoBehaviour o = c._owner;
            return !o._destroyed && (object)o._gameObject != null && o._gameObject.activeInHierarchy;
        }

        private static bool Ready(Coroutine c, int frame, float time)
        {
            switch (c._wait)
            {
                case Coroutine.WaitKind.Frame:
                    return c._yieldFrame < frame;
                case Coroutine.WaitKind.Seconds:
                    return c._yieldFrame < frame && time >= c._resumeAt;
                case Coroutine.WaitKind.Async:
                    return c._async == null || c._async.isDone;
                case Coroutine.WaitKind.Routine:
                    return c._other == null || c._other._done;
                default:
                    return false;
            }
        }

        // Step 4 of a frame: resumes coroutines waiting on a frame, a delay, a load or another coroutine.
        internal static void RunWaiting()
        {
            Coroutine[] snapshot = s_running.ToArray();
            int frame = Time.frameCount;
            float time = Time.time;
            foreach (Coroutine c in snapshot)
            {
                if (c._done) continue;
                if (!OwnerAlive(c)) { Finish(c); continue; }
                if (Ready(c, frame, time)) Advance(c);
            }
            // Coroutines waiting on one that finished during this pass resume in the same frame.
            for (bool again = true; again;)
            {
                again = false;
                foreach (Coroutine c in s_running.ToArray())
                {
                    if (c._done || c._wait != Coroutine.WaitKind.Routine || !Ready(c, frame, time)) continue;
                    if (!OwnerAlive(c)) { Finish(c); continue; }
                    Advance(c);
                    again = true;
                }
            }
            s_running.RemoveAll(c => c._done);
        }

        // Step 6 of a frame: resumes coroutines that yielded WaitForEndOfFrame before this point.
        internal static void RunEndOfFrame()
        {
            List<Coroutine> list = s_endOfFrame;
            s_endOfFrame = new List<Coroutine>();
            foreach (Coroutine c in list)
            {
                if (c._done || c._wait != Coroutine.WaitKind.EndOfFrame) continue;
                if (!OwnerAlive(c)) { Finish(c); continue; }
                Advance(c);
            }
            s_running.RemoveAll(c => c._done);
        }

        private static void Advance(Coroutine c)
        {
            c._wait = Coroutine.WaitKind.None;
            while (!c._done)
            {
                IEnumerator top = c._stack[c._stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finish(c);
                    Debug.LogException(e);
                    return;
                }
                if (c._done) return;
                if (!moved)
                {
                    c._stack.RemoveAt(c._stack.Count - 1);
                    if (c._stack.Count == 0) { Finish(c); return; }
                    continue;
                }

                object y = top.Current;
                c._yieldFrame = Time.frameCount;
                if (y == null)
                {
                    c._wait = Coroutine.WaitKind.Frame;
                    return;
                }
                if (y is WaitForSeconds w)
                {
                    c._wait = Coroutine.WaitKind.Seconds;
                    c._resumeAt = Time.time + w._seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    c._wait = Coroutine.WaitKind.EndOfFrame;
                    s_endOfFrame.Add(c);
                    return;
                }
                if (y is AsyncOperation op)
                {
                    c._wait = Coroutine.WaitKind.Async;
                    c._async = op;
                    return;
                }
                if (y is Coroutine other)
                {
                    if (other._done) continue;
                    c._wait = Coroutine.WaitKind.Routine;
                    c._other = other;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    c._stack.Add(nested);
                    continue;
                }
                c._wait = Coroutine.WaitKind.Frame;
                return;
            }
        }
    }
}
