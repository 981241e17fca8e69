// Stand-in for the Unity engine: coroutine handles and what a coroutine can wait on (Host runs them).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int waitFrame;
        internal double resumeAt;
        internal bool done, finished;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// This derives from YieldInstruction here, while Unity's WaitWhile is a
    /// CustomYieldInstruction, which is itself an IEnumerator.
    /// </summary>
    public sealed class WaitWhile : YieldInstruction {
        internal readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
    }
}
