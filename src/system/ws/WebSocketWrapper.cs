/*
 * Keeps one push-server WebSocket connection alive by cycling through the server list that
 * api.R.Pushd returns. InitInstance builds the single instance and starts Connect on the global
 * scene object; Connect blocks overlapping attempts, and TryConnect opens a socket, waits for the
 * handshake, then retries itself on failure. The handshake runs in three steps: on open it sends
 * "~ready", on "~connect-ready" it sends "~auth" with the credentials, and on the "~auth" reply it
 * sets Connected and notifies WsDispatcher. Error and close events from the current socket set
 * _failed and call Connect again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BestHTTP;
using BestHTTP.WebSocket;
using JetBrains.Annotations;
using UnityEngine;
using utils.SimpleJSON;
using Debug = UnityEngine.Debug;

namespace system.ws
{
	public class WebSocketWrapper 
	{
		private WebSocket _webSocket;
		private static WebSocketWrapper _instance;
		/// <summary>
		/// Becomes true only when the server answers "~auth", not when the socket merely opens.
		/// </summary>
		public ui.x.prop.AVar<bool> Connected = new ui.x.prop.AVar<bool>(false);
		private List<string> Hosts;
		private string Sign;
		private string AppId;
		private string Network;
		/// <summary>
		/// Attempt counter that drives the retry delay; a success resets it to 1, so the next
		/// reconnect waits 3 seconds rather than 0.
		/// </summary>
		private int _connectionTries;
		private bool _connected;
		/// <summary>
		/// Microtime reading taken when the socket is opened; the wait in TryConnect compares the
		/// elapsed value against 30.
		/// </summary>
		private double _connectionStartTime;
		/// <summary>
		/// Set by the error and close handlers, or by SendMsg when there is no socket; it ends the
		/// current handshake wait early.
		/// </summary>
		private bool _failed;
		private bool _connectingInProgress;
		/// <summary>
		/// Index of the next host to try in Hosts; it wraps back to 0.
		/// </summary>
		private int _lastIndex;
		private WebSocketWrapper(List<string> hosts, string sign, string appId, string network)
		{
			Hosts = hosts;
			Sign = sign;
			AppId = appId;
			Network = network;
		}

		public static WebSocketWrapper Instance => _instance;
		private static int CONNECTION_TRY_LIMIT = 50;

		
		/// <summary>
		/// The field is cleared before Close, so OnClosed and OnError see a socket other than
		/// _webSocket, ignore it, and do not start a reconnect.
		/// </summary>
		public static void Disconnect()
		{
			if (_instance != null)
			{
				if (_instance._webSocket != null)
				{
					var ws = _instance._webSocket;
					_instance._webSocket = null;
					ws.Close();
				}

				_instance.Connected.Set(false);
			}
		}

		public static void StartConnect()
		{
			
			// Does nothing until the InitInstance callback has created the instance.
			if (_instance != null) ui.scene.Global.Instance.StartCoroutine(_instance.Connect());
		
		}

		public static void InitInstance()
		{
			// On error nothing happens and _instance stays null, so StartConnect does nothing
			// afterwards.
			api.R.Pushd(response =>
			{
				_instance = new WebSocketWrapper(response.Servers, response.Sign, response.AppId, response.Network);
				ui.scene.Global.Instance.StartCoroutine(_instance.Connect());
			},  error =>
			{
				
			});
		}

		private IEnumerator Connect()
		{
			// Stops error and close handlers that fire during an attempt from starting a second,
			// parallel retry loop.
			if (_connectingInProgress)
			{
				yield break;
			}

			_connectingInProgress = true;
			yield return TryConnect();
			_connectingInProgress = false;
		}
		private IEnumerator TryConnect()
		{
			if (Connected.Get()) yield break;
			_failed = false;
			// With an empty host list it stops before touching the counters.
			if (Hosts.Count == 0) yield break;
			var host = _instance.PickNextHost();
			// PickNextHost has already advanced the index before this limit check, which stops
			// retrying after more than 50 tries.
			if (_connectionTries > CONNECTION_TRY_LIMIT) yield break;
			// The delay grows with the attempt count: 0 tries waits 0 s, 1 to 4 tries wait 3 s,
			// and 5 or more wait 10 s.
			var delay = _connectionTries == 0 ? 0 : _connectionTries < 5 ? 3 : 10;
			yield return new WaitForSeconds(delay);
			if (_webSocket != null)
			{
				_webSocket.Close();
				_webSocket = null;
			}
			_connectionStartTime = global::utils.UnixTime.Microtime();
			_connectionTries++;
			_webSocket = new WebSocket(new Uri(host), null, "pushd-protocol");

			// BestHTTP measures PingFrequency in milliseconds, so the socket pings every 10
			// seconds.
			_webSocket.PingFrequency = 10000;
			_webSocket.StartPingThread = true;
			
			// Applies the global HTTPManager proxy's address and credentials to this socket's
			// request.
			if (HTTPManager.Proxy != null)
				_webSocket.InternalRequest.Proxy = new HTTPProxy(HTTPManager.Proxy.Address, HTTPManager.Proxy.Credentials, false);

			_webSocket.OnOpen += OnOpen;
			_webSocket.OnMessage += OnMessageReceived;
			_webSocket.OnClosed += OnClosed;
			_webSocket.OnError += OnError;
			_webSocket.Open();
			
			// Resumes on one of three conditions: the handshake finishes, a handler sets _failed,
			// or 30 Microtime units pass.
			yield return new WaitUntil(() =>
			{
				var inTime = global::utils.UnixTime.Microtime() - _connectionStartTime < 30;
				return !inTime || Connected.Get() || _failed;
			});
			
			if (Connected.Get())
			{
 				_connectionTries = 1;
				yield break;
			}

            // Each failed attempt nests one more TryConnect, so the nesting depth grows by one per
            // try until a connection succeeds or the limit is reached.
            yield return TryConnect();

        }

        /// <summary>
        /// Round robin over the hosts: with 3 hosts the order is 0, 1, 2, 0, and so on.
        /// </summary>
        private string PickNextHost()
		{
			if (_lastIndex >= Hosts.Count) _lastIndex = 0;
			return Hosts[_lastIndex++];
		}

		private void OnError(WebSocket ws, Exception ex)
		{
			string errorMsg = string.Empty;
			
			var stackTrace = ex == null ? string.Empty : ex.StackTrace;

			// The HTTP status goes into the report only when a response exists.
			if (ws.InternalRequest.Response != null)
				errorMsg = string.Format("Status Code from Server: {0} and Message: {1}",
					ws.InternalRequest.Response.StatusCode,
					ws.InternalRequest.Response.Message);

			Debug.Log("An error occured: " + (ex != null ? ex.Message : ("Unknown: " + errorMsg)) + "/" + (_webSocket == ws));
			AppMetrica.Instance.ReportError("WS.error: " + errorMsg, stackTrace);
			// Only the current socket can trigger a reconnect, and only when it is not open.
			if (_webSocket == ws)
			{
				if (_webSocket == null || !_webSocket.IsOpen)
				{
					_failed = true;
					Connected.Set(false);
					ui.scene.Global.Instance.StartCoroutine(_instance.Connect());
				}
			}

		}

		private void OnClosed(WebSocket websocket, UInt16 code, string message)
		{
			// Ignores close events from sockets that have already been replaced or dropped.
			if (websocket != _webSocket) return;
			Debug.Log("OnClosed:" + code + "/" + message);
			Connected.Set(false);
			_webSocket = null;
			_failed = true;
			// If an attempt is already running, Connect returns at once; the running wait ends
			// because _failed is now set.
			ui.scene.Global.Instance.StartCoroutine(_instance.Connect());
		}

		private void OnMessageReceived(WebSocket websocket, string message)
		{
			if(websocket != _webSocket) return;

			try
			{
				// An empty catch below swallows parse or dispatch exceptions, so one bad message
				// never reaches the socket library.
				var r = JSON.Parse(message);
				if (r["m"] == "~connect-ready")
				{
					// The credentials are joined with colons in this order: user id, app id,
					// network, sign.
					var auth = system.storage.LocalStorage.UserId + ":" + AppId + ":" + Network + ":" + Sign;
					SendMsg("~auth", new JSONString(auth));
				}

	   			if (r["m"] == "~auth")
				{
					Connected.Set(true);
                		_connectionTries = 1;
                		WsDispatcher.OnConnected();
				}

				// Protocol messages beginning with "~" are passed on as well; WsDispatcher drops
				// them.
				WsDispatcher.DispatchMessage(r["m"].Value, r["d"]);
			}
			catch (Exception)
			{
			}
		}

        private void OnOpen(WebSocket websocket)
        {
			if (websocket != _webSocket) return;
			SendMsg("~ready", new JSONNull());
		}

		private void SendMsg(string m, JSONNode d)
		{
			var json = new JSONObject();
			json["m"] = m;
			json["d"] = d;
			if (_webSocket != null)
			{
				_webSocket.Send(json.ToString());
			}
			else
			{
				// With no socket, marking failure lets a waiting TryConnect give up and retry.
				_failed = true;
			}
		}

	}
}
