// Stand-in for UnityEngine's yield instructions (YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitUntil, CustomYieldInstruction, AsyncOperation, Coroutine): Host.Frame waits on them.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's, this does not implement IEnumerator, so only keepWaiting can be polled.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !_predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        private bool _isDone;

        /// <summary>
        /// Stays false until Finish is called; Unity sets it itself and has no Finish.
        /// </summary>
        public virtual bool isDone
        {
            get { return _isDone; }
        }

        /// <summary>Marks the operation done.</summary>
        public void Finish()
        {
            _isDone = true;
        }
    }

    /// <summary>A running coroutine, as returned by StartCoroutine.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }
    }
}
