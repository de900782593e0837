/*
 * Routes decoded push messages by method name to chat, clan and clan-mail state. Methods beginning
 * with "~" are protocol traffic and are ignored. After each successful authentication, OnConnected
 * marks every state registered through DirtyOnReconnect as dirty, along with clan state, and lets
 * chat state react to the reconnect.
 */
using System.Collections.Generic;
using UnityEngine;
using utils.SimpleJSON;

namespace system.ws
{
	public static class WsDispatcher
	{
		public static void DispatchMessage(string method, JSONNode data)
		{
			if(method.StartsWith("~")) return;
			Debug.Log("ws message " + method+ " / " + data.ToString());
			switch (method)
			{
				case "chat.msg":
					var ch = data["channel"].Value;
					if (ch == "global")
					{
						state.GameState.ChatState["global"].HandleInboxMessage(data, false);
						break;
					}

					// The local chat gets the message when "channel is ru" equals "language is
					// ru": channel "ru" with language "ru" goes there, and so does channel "en"
					// with any language other than "ru". Channel "ru" with a non-ru language is
					// only logged.
					if (ch == "ru" == (storage.LocalStorage.Language.Get() == "ru"))
					{
						state.GameState.ChatState["local"].HandleInboxMessage(data, false);
					}
					else
					{
						Debug.Log("Unknown channel " + ch);
					}


					break;
				case "ally.joined":
					state.GameState.ClanState.HandleJoined(data["data"]);
					break;
				case "ally.changed":
					state.GameState.ClanState.UpdateFromJson(data["data"]);
					break;
				case "ally.memberLeft":
					state.GameState.ClanState.HandlerLeave();
					break;
				case "ally.helpChanged":
					// Help changes are forwarded together with the method name.
					state.Gs.HandleChange(method, data);
					break;
				case "ally.msg":
					state.GameState.ChatState["clan"].HandleInboxMessage(data, true);
					break;
				case "ally.requestFromUser":
					state.Gs.ClanMailState.AddRequest(data);
					break;
				// Requests from a user and from an alliance both end up in the same AddRequest.
				case "ally.requestFromAlliance":
					state.Gs.ClanMailState.AddRequest(data);
					break;
			}
		}

		public static void OnConnected()
		{
			ClearCache();
		}

		public static void ClearCache()
		{
			// The list only grows, so a state registered twice is marked dirty twice.
			foreach (var state in _toInvalidate)
			{
				state.SetDirty();
			}

			state.GameState.ClanState.SetDirty();
			state.GameState.ChatState.OnConnect();

		}

		public static void DirtyOnReconnect(state.utils.BaseState state)
		{
			_toInvalidate.Add(state);
		}

		private static List<state.utils.BaseState> _toInvalidate = new List<state.utils.BaseState>();
	}
}
