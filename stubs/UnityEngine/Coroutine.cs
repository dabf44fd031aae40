// Stand-in for Unity's coroutines and what they can wait on: null (a frame), WaitForSeconds,
// WaitForEndOfFrame, a nested IEnumerator or Coroutine, AsyncOperation and WWW.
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

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly IEnumerator root;
        internal readonly string methodName;
        int steppedFrame = -1;
        float resumeAt;
        bool endOfFrame;
        Func<bool> until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
            // Compiler-made iterators are named "<Method>d__N".
            string type = routine.GetType().Name;
            methodName = type.StartsWith("<") ? type.Substring(1, type.IndexOf('>') - 1) : type;
        }

        internal bool Runs(IEnumerator routine) { return routine == root || stack.Contains(routine); }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(bool atEndOfFrame)
        {
            // Because a coroutine steps at most once per frame, one that was started or resumed
            // earlier in this frame and then yields WaitForEndOfFrame is not resumed until the end
            // of the next frame. Unity resumes it at the end of the same frame.
            if (done || owner.destroyed || steppedFrame == Time.frameCount) return false;
            if (endOfFrame != atEndOfFrame) return false;
            if (until != null) return until();
            return Time.time >= resumeAt;
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            resumeAt = 0f;
            endOfFrame = false;
            until = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                Wait(current);
                return;
            }
            Stop();
        }

        void Wait(object current)
        {
            switch (current)
            {
                case WaitForSeconds w:
                    resumeAt = Time.time + w.seconds;
                    break;
                case WaitForEndOfFrame _:
                    endOfFrame = true;
                    break;
                case Coroutine c:
                    until = () => c.done;
                    break;
                case AsyncOperation op:
                    until = () => op.isDone;
                    break;
                case WWW www:
                    until = () => www.isDone;
                    break;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        internal AsyncOperation ForScene(string name)
        {
            scene = name;
            return this;
        }
    }
}
