// Stand-in for Unity's coroutine scheduler and yield instructions (the Unity engine is not here): Coroutine, WaitForSeconds(Realtime), WaitForEndOfFrame, Invoke.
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
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int waitFrame;
        internal double resumeTime;
        internal bool finished;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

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

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        double endTime = -1;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }

        public override bool keepWaiting
        {
            get
            {
                // Unity's WaitForSecondsRealtime clears its end time when the wait ends and in
                // Reset, so one instance can be yielded again; here endTime is set only once, so
                // yielding the same instance a second time does not wait.
                if (endTime < 0) endTime = Time.unscaledTimeAsDouble + seconds;
                return Time.unscaledTimeAsDouble < endTime - Time.Epsilon;
            }
        }
    }

    internal static class Coroutines
    {
        internal static List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { owner = owner, methodName = methodName };
            coroutine.stack.Push(routine);
            running.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in running)
            {
                if (match(coroutine)) coroutine.finished = true;
            }
        }

        internal static void RunDue(bool endOfFrame)
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (IsReady(coroutine, endOfFrame)) Resume(coroutine);
            }
            running.RemoveAll(coroutine => coroutine.finished);
        }

        static bool IsReady(Coroutine coroutine, bool endOfFrame)
        {
            if (coroutine.finished) return false;
            if (coroutine.waitingFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= coroutine.waitFrame) return false;
            switch (coroutine.waitingFor)
            {
                case WaitForSeconds _:
                    return Time.timeAsDouble >= coroutine.resumeTime - Time.Epsilon;
                case Coroutine other:
                    return other.finished;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        static void Resume(Coroutine coroutine)
        {
            while (!coroutine.finished)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    coroutine.finished = true;
                    return;
                }
                if (coroutine.finished) return;
                if (!moved)
                {
                    coroutine.stack.Pop();
                    if (coroutine.stack.Count == 0) coroutine.finished = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.waitingFor = current;
                coroutine.waitFrame = Time.frameCount;
                if (current is WaitForSeconds wait) coroutine.resumeTime = Time.timeAsDouble + wait.seconds;
                return;
            }
        }
    }

    internal static class Invokes
    {
        class Entry
        {
            public MonoBehaviour owner;
            public string methodName;
            public double dueTime;
            public int madeInFrame;
            public bool cancelled;
        }

        static List<Entry> entries = new List<Entry>();

        internal static void Reset()
        {
            entries = new List<Entry>();
        }

        internal static void Add(MonoBehaviour owner, string methodName, float time)
        {
            entries.Add(new Entry { owner = owner, methodName = methodName, dueTime = Time.timeAsDouble + time, madeInFrame = Time.frameCount });
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            foreach (Entry entry in entries)
            {
                if (entry.owner == owner && (methodName == null || entry.methodName == methodName)) entry.cancelled = true;
            }
            entries.RemoveAll(entry => entry.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return entries.Exists(entry => !entry.cancelled && entry.owner == owner && (methodName == null || entry.methodName == methodName));
        }

        internal static void RunDue()
        {
            foreach (Entry entry in entries.ToArray())
            {
                if (entry.cancelled || Time.frameCount <= entry.madeInFrame || Time.timeAsDouble < entry.dueTime - Time.Epsilon) continue;
                if (!entry.owner)
                {
                    entry.cancelled = true;
                    continue;
                }
                entry.cancelled = true;
                // Lifecycle.Call returns without a call or a log when the owner has no method of
                // that name, where Unity logs an error that the invoked method couldn't be called.
                Lifecycle.Call(entry.owner, entry.methodName, null, false);
            }
            entries.RemoveAll(entry => entry.cancelled);
        }
    }
}
