// Stand-in for the HTTP SDK's websocket client (BestHTTP.WebSocket.WebSocket), doing the real work through
// System.Net.WebSockets.ClientWebSocket. Open() connects and receives on a background task; OnOpen, OnMessage
// (text frames), OnClosed and OnError are not raised from that task but queued and raised on the main thread by
// HTTPManager.OnUpdate(), which the HTTPUpdateDelegator script (made by Open) calls in its Update every frame.
// Each socket ends with exactly one OnClosed or OnError. With StartPingThread the connection sends keep-alive
// frames every PingFrequency milliseconds.
using System;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public class WebSocket
    {
        private readonly Uri _uri;
        private readonly string _origin;
        private readonly string _protocol;
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private readonly object _sendLock = new object();
        private ClientWebSocket _socket;
        private Task _sending = Task.CompletedTask;
        private volatile bool _closing;

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public WebSocket(Uri uri, string origin, string protocol)
        {
            _uri = uri;
            _origin = origin;
            _protocol = protocol;
            InternalRequest = new HTTPRequest(uri);
        }

        /// <summary>Milliseconds between keep-alive frames, used when StartPingThread is set.</summary>
        public int PingFrequency { get; set; } = 1000;
        public bool StartPingThread { get; set; }
        public HTTPRequest InternalRequest { get; }
        public bool IsOpen => _socket != null && _socket.State == WebSocketState.Open;

        public void Open()
        {
            if (_socket != null) return;
            _socket = new ClientWebSocket();
            if (!string.IsNullOrEmpty(_protocol)) _socket.Options.AddSubProtocol(_protocol);
            if (!string.IsNullOrEmpty(_origin)) _socket.Options.SetRequestHeader("Origin", _origin);
            // Only the proxy's address is passed on: its Credentials and IsTransparent are
            // ignored, unlike BestHTTP, which can authenticate to the proxy with those
            // credentials.
            if (InternalRequest.Proxy != null) _socket.Options.Proxy = new WebProxy(InternalRequest.Proxy.Address);
            _socket.Options.KeepAliveInterval = StartPingThread ? TimeSpan.FromMilliseconds(PingFrequency) : TimeSpan.Zero;
            _socket.Options.CollectHttpResponseDetails = true;
            HTTPUpdateDelegator.CheckInstance();
            Task.Run(Run);
        }

        public void Send(string message)
        {
            if (!IsOpen) return;
            var bytes = Encoding.UTF8.GetBytes(message);
            Chain(() => _socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None));
        }

        public void Close()
        {
            if (_socket == null || _closing) return;
            _closing = true;
            if (_socket.State == WebSocketState.Open)
            {
                Chain(() => _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None));
            }
            else
            {
                _cancel.Cancel();
            }
        }

        // ClientWebSocket allows one send at a time, so sends (and the close frame) go out one after another.
        private void Chain(Func<Task> send)
        {
            lock (_sendLock)
            {
                _sending = _sending.ContinueWith(_ => send()).Unwrap().ContinueWith(t => { _ = t.Exception; });
            }
        }

        private async Task Run()
        {
            try
            {
                await _socket.ConnectAsync(_uri, _cancel.Token);
            }
            catch (Exception ex)
            {
                if (_closing)
                {
                    Raise(() => OnClosed?.Invoke(this, (ushort) WebSocketCloseStatus.NormalClosure, string.Empty));
                    return;
                }
                if (_socket.HttpStatusCode != 0)
                {
                    InternalRequest.Response = new HTTPResponse((int) _socket.HttpStatusCode, _socket.HttpStatusCode.ToString());
                }
                Raise(() => OnError?.Invoke(this, ex));
                return;
            }

            Raise(() => OnOpen?.Invoke(this));
            var buffer = new byte[8192];
            var message = new MemoryStream();
            try
            {
                while (true)
                {
                    var received = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (received.MessageType == WebSocketMessageType.Close)
                    {
                        if (_socket.State == WebSocketState.CloseReceived)
                        {
                            await _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        }
                        var code = (ushort) (_socket.CloseStatus ?? WebSocketCloseStatus.Empty);
                        var reason = _socket.CloseStatusDescription ?? string.Empty;
                        Raise(() => OnClosed?.Invoke(this, code, reason));
                        return;
                    }

                    message.Write(buffer, 0, received.Count);
                    if (received.EndOfMessage)
                    {
                        // Binary messages are assembled and then dropped without any event;
                        // BestHTTP raises OnBinary for them, which this stub does not have.
                        if (received.MessageType == WebSocketMessageType.Text)
                        {
                            var text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int) message.Length);
                            Raise(() => OnMessage?.Invoke(this, text));
                        }
                        message.SetLength(0);
                    }
                }
            }
            catch (Exception ex)
            {
                Raise(() => OnError?.Invoke(this, ex));
            }
        }

        private void Raise(Action action)
        {
            HTTPManager.Enqueue(action);
        }
    }
}
