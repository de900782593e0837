/*
 * Runs several coroutines at once on a MonoBehaviour and lets the caller wait until all of them
 * have finished. Parallel starts each routine through the owner, wrapped so that its end
 * decrements a shared counter, then waits until that counter reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace system
{
    public class CoroutineHelper
    {
        private readonly MonoBehaviour _owner;
        private readonly System.Action<IEnumerator> _startAction;
        private readonly List<Coroutine> _coroutines = new List<Coroutine>();
        
        public CoroutineHelper(MonoBehaviour owner)
        {
            _owner = owner;
            _startAction = routine => _coroutines.Add(owner.StartCoroutine(routine));
        }

        private IEnumerator Wrap(IEnumerator src, System.Action handler)
        {
            yield return src;
            handler();
        }
        
        public IEnumerator Parallel(params IEnumerator[] actions)
        {
            var count = actions.Length;

            foreach (var action in actions)
            {
                // Yielding src inside Wrap runs it as a nested coroutine, so the handler fires
                // only after that routine ends.
                _startAction(Wrap(action, () => count--));
            }

            yield return new WaitUntil(() => count == 0);
        }
    }
}
