// Stand-in for the Unity engine: coroutines and the yield instructions the scripts use, stepped
// once a frame by EngineHost.Step.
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
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _routines = new Stack<IEnumerator>();
        private Func<bool> _isReady;
        private int _lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routines.Push(routine);
        }

        internal bool IsReady()
        {
            return _lastFrame != Time.frameCount && (_isReady == null || _isReady());
        }

        /// <summary>Runs the routine up to its next yield, entering nested routines.</summary>
        internal void MoveNext()
        {
            _lastFrame = Time.frameCount;
            _isReady = null;
            while (!done && _routines.Count > 0)
            {
                bool moved;
                try
                {
                    moved = _routines.Peek().MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    break;
                }
                if (!moved)
                {
                    _routines.Pop();
                    continue;
                }
                var current = _routines.Peek().Current;
                if (current is IEnumerator nested)
                {
                    _routines.Push(nested);
                    continue;
                }
                _isReady = Wait(current);
                return;
            }
            done = true;
            _owner.Finished(this);
        }

        private static Func<bool> Wait(object instruction)
        {
            switch (instruction)
            {
                case WaitForSeconds wait:
                    var until = Time.time + wait.seconds;
                    return () => Time.time + 1E-04f >= until;
                case WaitForSecondsRealtime wait:
                    var realUntil = Time.unscaledTime + wait.seconds;
                    return () => Time.unscaledTime + 1E-04f >= realUntil;
                case AsyncOperation operation:
                    return () => operation.isDone;
                case Coroutine other:
                    return () => other.done;
                // WaitForEndOfFrame, WaitForFixedUpdate and a null yield all resume at the next
                // step. Unity instead resumes WaitForEndOfFrame at the end of the same frame and
                // WaitForFixedUpdate after the next physics step.
                default:
                    return null;
            }
        }
    }
}
