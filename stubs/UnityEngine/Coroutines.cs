// Stand-in for Unity's engine (UnityEngine): coroutines and the yield instructions they wait on.
using System;
using System.Collections;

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

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>Waits for unscaled (real, here simulated) seconds.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    /// <summary>A running coroutine: steps its enumerator and remembers what the last yield waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;

        int yieldFrame;
        float resumeTime = -1f, resumeRealtime = -1f;
        bool endOfFrame;
        IEnumerator custom;
        Coroutine waitingFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Messages.Report(e); done = true; return; }
            if (!more || done) { done = true; return; }
            Wait(routine.Current);
        }

        void Wait(object instruction)
        {
            yieldFrame = Time.frameCount;
            resumeTime = resumeRealtime = -1f;
            endOfFrame = false;
            custom = null;
            waitingFor = null;
            switch (instruction)
            {
                case WaitForSeconds w: resumeTime = Time.time + w.seconds; break;
                case WaitForSecondsRealtime r: resumeRealtime = Time.realtimeSinceStartup + r.waitTime; break;
                case WaitForEndOfFrame _: endOfFrame = true; break;
                case Coroutine c: waitingFor = c; break;
                case IEnumerator e when e is CustomYieldInstruction: custom = e; break;
                case IEnumerator e: waitingFor = EngineLoop.StartRoutine(owner, e, null); break;
            }
        }

        /// <summary>Whether the coroutine may go on in this phase of the current frame.</summary>
        internal bool Ready(bool endPhase)
        {
            if (done || endPhase != endOfFrame) return false;
            if (endOfFrame) return true;
            if (Time.frameCount <= yieldFrame) return false;
            if (waitingFor != null) return waitingFor.done;
            if (custom != null)
            {
                try { return !custom.MoveNext(); }
                catch (Exception e) { Messages.Report(e); done = true; return false; }
            }
            if (resumeTime >= 0f) return Time.time >= resumeTime;
            if (resumeRealtime >= 0f) return Time.realtimeSinceStartup >= resumeRealtime;
            return true;
        }
    }
}
