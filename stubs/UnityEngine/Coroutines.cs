// Stand-in for the Unity engine: coroutines and the yield instructions they wait on, resumed by
// the stand-in's frame loop at the points of the frame where Unity resumes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame = int.MaxValue;
        internal int loadFrame;
        public bool isDone => Time.frameCount >= doneFrame;
        internal void Finish() => doneFrame = Time.frameCount;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, EndOfFrame, FixedUpdate }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal string methodName;
        internal bool finished;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float resumeTime;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal Phase WaitPhase => waiting is WaitForEndOfFrame ? Phase.EndOfFrame : waiting is WaitForFixedUpdate ? Phase.FixedUpdate : Phase.Update;

        internal bool Ready(Phase phase)
        {
            if (finished || phase != WaitPhase) return false;
            switch (waiting)
            {
                case null: return Time.frameCount >= resumeFrame;
                case WaitForSeconds _: return Time.time >= resumeTime && Time.frameCount >= resumeFrame;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine co: return co.finished;
                case AsyncOperation op: return op.isDone;
                // A yield of any other value, such as 0, counts as ready at once, so a coroutine
                // that yields it from Start or Update resumes later in that same frame; Unity
                // treats such a value like null and waits until the next frame.
                default: return true;
            }
        }

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
        }

        internal void Advance()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waiting = y;
                resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                if (y is WaitForEndOfFrame || y is WaitForFixedUpdate) resumeFrame = Time.frameCount;
                return;
            }
        }
    }
}
