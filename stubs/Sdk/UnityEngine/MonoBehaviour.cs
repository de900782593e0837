// Stand-in for UnityEngine.MonoBehaviour: a script component; its coroutines are stepped by Host.Frame.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopAllCoroutines(this);
        }
    }
}
