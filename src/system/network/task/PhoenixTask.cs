using System;
using System.Collections.Generic;
using system.network.retry;
using system.storage;

namespace system.network.task
{
    /// <summary>
    /// One RPC batch to POST: its JSON body, the URL, the per-send timeout in seconds and the
    /// handler that gets the reply code and body. Calls that need auth carry the stored user id
    /// and secret as headers, read when the task is made.
    /// </summary>
    public class PhoenixTask
    {
        public const string UserIdHeader = "X-User-Id";
        public const string SecretHeader = "X-Secret";

        public readonly string Request;
        public readonly string Url;
        public readonly int Timeout;
        public readonly RetryPolicy Policy;
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();

        private readonly Action<int, string> _callback;

        public TaskStatus Status { get; internal set; }
        public int Attempts { get; internal set; }
        public int Code { get; internal set; }
        public string Response { get; internal set; }

        public PhoenixTask(string request, string url, int timeout, bool noAuth,
            Action<int, string> callback, int requestId, RetryPolicy policy)
        {
            Request = request;
            Url = url;
            Timeout = timeout;
            _callback = callback;
            Policy = policy;

            if (!noAuth)
            {
                Headers[UserIdHeader] = LocalStorage.UserId;
                Headers[SecretHeader] = LocalStorage.Secret;
            }
        }

        /// <summary>
        /// Hands the final code and body to the handler; NetworkManager calls this on the frame
        /// loop.
        /// </summary>
        internal void Complete()
        {
            _callback(Code, Response);
        }
    }
}
