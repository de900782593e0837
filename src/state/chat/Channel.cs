/*
 * Keeps one chat channel's recent messages and its send permissions. Init loads the history once
 * through RpcLock.ChatList, and HandleInboxMessage appends pushed messages. SendMessage adds a
 * pending outbox message at once, and the server reply later confirms it or marks it failed. Each
 * change passes through UpdateMessages, which dedups by id and keeps the newest 20. CanSend,
 * Banned and Wait are derived from the server clock, a ban timestamp and the send-cooldown prop
 * shared by all channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using api;
using ui.rpc;
using ui.scene;
using ui.x.prop;
using utils.SimpleJSON;
using Message = state.chat.message.BaseMessage;
using PlainMessage = state.chat.message.PlainOutboxMessage;

namespace state.chat {
    public class Channel {
        public const string World = "global";
        public const string Local = "local";
        public const string Clan = "clan";

        private readonly string _name;
        private readonly AVar<int> unbanTs;
        public string BanReason;
        private bool _init;
        private bool _active;
        public readonly Prop<bool> CanSend;
        public readonly Prop<bool> Banned;
        public readonly Prop<bool> Wait;
        public readonly AVar<List<Message>> Messages = new AVar<List<Message>>(new List<Message>());
        public readonly AVar<bool> Marker = new AVar<bool>(false);

        public Channel(string name, Prop<bool> sendUnlocked) {
            _name = name;
            unbanTs = new AVar<int>(0);
            // The channel is banned while the server clock is at or before the unban timestamp.
            // With the initial 0, it is not banned for any positive clock value.
            Banned = AFunc<bool>.Of(Ticker.ServerClock, unbanTs, (c, u) => c <= u);
            CanSend = AFunc<bool>.Of(sendUnlocked, Banned, (a, b) => a && !b);
            // Wait is true only during the cooldown and only when not banned, so a ban shows as
            // Banned rather than Wait.
            Wait = AFunc<bool>.Of(sendUnlocked, Banned, (s, b) => !s && !b);
        }

        public void Init() {
            if (!_init) {
                RpcLock.ChatList(_name, messages => {
                    Messages.Get().AddRange(messages);
                    UpdateMessages();
                    // _init becomes true only when the history reply arrives. Until then, another
                    // Init call sends a new request.
                    _init = true;
                });
            }
        }

        public void SetDirty() {
            _init = false;
            // A reload starts at once only for the active channel, and only when the setting
            // equals 1. Other channels reload on their next Init.
            if (_active && GameState.LibSettings.ReloadChatOnReconnect == 1) {
                Init();
            }
        }

        public void ClearHistory() {
            Messages.Set(new List<Message>());
            SetDirty();
        }

        public void SetActive(bool value) {
            _active = value;
            if (_active) {
                Marker.Set(false);
            }
        }
        
        public void HandleInboxMessage(JSONNode config, bool clanChat) {
            var msg = Message.Parse(config, clanChat);
            if (msg == null) {
                return;
            }
            // The list is changed in place, then reassigned through UpdateMessages so that
            // listeners see a new value.
            Messages.Get().Add(msg);
            UpdateMessages();
            if (!_active) {
                Marker.Set(true);
            }
        }
        
        public void SendMessage(string message) {
            GameState.ChatState.UpdateLastMsgTs();
            var msg = new PlainMessage(message, _name == Clan);
            Messages.Get().Add(msg);
            UpdateMessages();
            R.ChatMessage(msg.Id, message, _name, n => {
                if (n["message"] == null) {
                    // A reply without a message counts as a rejection. Math.Max only moves the
                    // unban time forward, and the pending message is marked failed.
                    unbanTs.Set(Math.Max(n["ts"].AsInt, unbanTs.Get()));
                    BanReason = n["notice"];
                    msg.SetFailed();
                    UpdateMessages();
                    return ;
                }
                // Status 2 is the delivered state, which hides the wait and error icons in
                // PlainOutboxMessage.Draw.
                msg.Update(n["message"]["msg"].Value, n["message"]["ts"].AsInt, 2);
                UpdateMessages();
            }, err => {
                msg.SetFailed();
                UpdateMessages();
            });
        }
        
        private void UpdateMessages() {
            // GroupBy keeps the last-added entry for each id, so a server copy of a local message
            // replaces the older entry. Example: with 25 messages, the newest 20 by timestamp
            // remain, reversed into oldest-first order.
            Messages.Set(Messages.Get()
                .GroupBy(m => m.Id) // dedup
                .Select(Enumerable.Last)
                .OrderByDescending(m => m.Timestamp)
                .Take(20)
                .Reverse()
                .ToList());
        }
    }
}
