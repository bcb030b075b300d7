// Stand-in for the Unity engine: coroutine handles and what a coroutine can yield.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Resumes once this many seconds of scaled game time have passed (at least a frame).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Resumes at the end of the current frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Yielded, it keeps the coroutine waiting while keepWaiting holds.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    /// <summary>A scene load; isDone once the scene is built.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0f;
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object wait;
        internal int yieldFrame;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Whether the coroutine pass of this frame resumes it (end-of-frame waits are resumed later).
        internal bool Ready()
        {
            if (Time.frameCount <= yieldFrame) return false;
            switch (wait)
            {
                case WaitForEndOfFrame _: return false;
                // The margin absorbs float drift from adding up frame times.
                case WaitForSeconds _: return Time.time >= resumeAt - 1e-4f;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                case CustomYieldInstruction custom:
                    try { return !custom.keepWaiting; }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                        done = true;
                        return false;
                    }
                default: return true;
            }
        }
    }
}
