/*
 * Recycles Mx instances on a stack; GetMx reuses the last one returned or creates a new one, and
 * returned instances keep their old values until overwritten.
 */
using System.Collections.Generic;

namespace ui.q.helpers
{
    public static class ObjPool
    {
        private static Stack<Mx> _mx = new Stack<Mx>();

        public static Mx GetMx()
        {
            return _mx.Count > 0 ? _mx.Pop() : new Mx();
        }

        public static void DisposeMx(Mx mx)
        {
            _mx.Push(mx);
        }
    }
}
