// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, sent in the background; isDone turns true when the response has arrived.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";

        private static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = true })
        {
            Timeout = System.Threading.Timeout.InfiniteTimeSpan
        };

        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
        private volatile bool _isDone;
        private volatile float _downloadProgress;
        private volatile string _error;
        private long _responseCode;
        private bool _networkError;
        private CancellationTokenSource _cancel;
        private UnityWebRequestAsyncOperation _operation;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        /// <summary>Seconds; 0 means no limit.</summary>
        public int timeout { get; set; }
        public bool useHttpContinue { get; set; } = true;
        /// <summary>
        /// This stub never reads the flag and sends the body as one ByteArrayContent whatever its
        /// value, while in Unity true asks for chunked transfer encoding.
        /// </summary>
        public bool chunkedTransfer { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        public bool isDone { get { return _isDone; } }
        public long responseCode { get { return _responseCode; } }
        public string error { get { return _error; } }
        public bool isNetworkError { get { return _isDone && _networkError; } }
        public bool isHttpError { get { return _isDone && !_networkError && _responseCode >= 400; } }
        public float downloadProgress { get { return _isDone ? 1f : _downloadProgress; } }
        public ulong downloadedBytes { get; private set; }
        public ulong uploadedBytes { get; private set; }

        /// <summary>The older name of SendWebRequest.</summary>
        public AsyncOperation Send()
        {
            return SendWebRequest();
        }

        /// <summary>Starts the request; sending again resets the request and sends it anew.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Unity throws InvalidOperationException when a request is sent a second time; this
            // stub instead clears the last result and sends again.
            _isDone = false;
            _error = null;
            _networkError = false;
            _responseCode = 0;
            _downloadProgress = 0;
            _operation = new UnityWebRequestAsyncOperation(this);
            _cancel = new CancellationTokenSource();
            if (timeout > 0) _cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            UnityWebRequestAsyncOperation op = _operation;
            Task.Run(() => Run(op, _cancel.Token));
            return op;
        }

        private async Task Run(UnityWebRequestAsyncOperation op, CancellationToken token)
        {
            try
            {
                using (HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (uploadHandler != null && uploadHandler.data != null)
                    {
                        msg.Content = new ByteArrayContent(uploadHandler.data);
                        uploadedBytes = (ulong)uploadHandler.data.Length;
                    }
                    foreach (KeyValuePair<string, string> kv in _headers)
                    {
                        if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            if (msg.Content != null) msg.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                        }
                        else if (!msg.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && msg.Content != null)
                        {
                            msg.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
                        }
                    }
                    if (msg.Content != null && msg.Content.Headers.ContentType == null && uploadHandler.contentType != null)
                        msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                    msg.Headers.ExpectContinue = useHttpContinue && msg.Content != null;

                    using (HttpResponseMessage resp = await Client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, token))
                    {
                        _responseCode = (long)resp.StatusCode;
                        var headers = new Dictionary<string, string>();
                        foreach (var h in resp.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        foreach (var h in resp.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        _responseHeaders = headers;
                        long? length = resp.Content.Headers.ContentLength;
                        downloadHandler?.Begin(length);
                        using (var stream = await resp.Content.ReadAsStreamAsync(token))
                        {
                            byte[] buffer = new byte[81920];
                            long total = 0;
                            int n;
                            while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                            {
                                downloadHandler?.Receive(buffer, n);
                                total += n;
                                downloadedBytes = (ulong)total;
                                if (length.HasValue && length.Value > 0) _downloadProgress = Math.Min(1f, (float)total / length.Value);
                            }
                        }
                        downloadHandler?.Complete();
                        if (_responseCode >= 400) _error = "HTTP/1.1 " + _responseCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                _networkError = true;
                _error = timeout > 0 ? "Request timeout" : "Request aborted";
                downloadHandler?.Complete();
            }
            catch (Exception e)
            {
                _networkError = true;
                _error = e.InnerException != null ? e.InnerException.Message : e.Message;
                downloadHandler?.Complete();
            }
            _isDone = true;
            op.Finish();
        }

        public void Dispose()
        {
            _cancel?.Cancel();
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; private set; }
    }
}
