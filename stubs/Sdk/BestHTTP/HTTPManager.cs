// Stand-in for the HTTP SDK's manager (BestHTTP.HTTPManager): the global proxy setting (none unless set) and the
// main-thread pump. Sockets run on background tasks and queue their events here; OnUpdate raises the queued
// events on the caller's thread; HTTPUpdateDelegator calls it once per frame.
using System;
using System.Collections.Concurrent;

namespace BestHTTP
{
    public static class HTTPManager
    {
        private static readonly ConcurrentQueue<Action> Pending = new ConcurrentQueue<Action>();

        public static HTTPProxy Proxy { get; set; }

        internal static void Enqueue(Action action)
        {
            Pending.Enqueue(action);
        }

        /// <summary>Raises every queued socket event, in arrival order, on the calling (main) thread.</summary>
        public static void OnUpdate()
        {
            while (Pending.TryDequeue(out var action))
            {
                action();
            }
        }
    }
}
