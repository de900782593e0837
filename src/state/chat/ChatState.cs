/*
 * Owns the three chat channels and the send cooldown they share. SendUnlocked turns true once at
 * least 3 clock units have passed since UpdateLastMsgTs. Each channel gets that same prop, so
 * sending in one channel locks all of them. Marker is true when any channel's marker is set, and
 * OnConnect marks every channel dirty.
 */
using System.Collections.Generic;
using ui.scene;
using ui.x.prop;

namespace state.chat {
    public class ChatState {
        private AVar<int> _lastMsgTimestamp;
        public readonly Prop<bool> SendUnlocked;
        public readonly Prop<bool> Marker;
        private Channel _activeChannel;
        private Dictionary<string, Channel> _chats = new Dictionary<string, Channel>();

        public ChatState() {
            _lastMsgTimestamp = new AVar<int>(0);
            // Example: a last send at 100 gives false at 101 and 102, and true from 103 on.
            SendUnlocked = AFunc<bool>.Of(Ticker.ServerClock, _lastMsgTimestamp, (now, last) => now - last >= 3);
            _chats.Add(Channel.World, new Channel(Channel.World, SendUnlocked));
            _chats.Add(Channel.Local, new Channel(Channel.Local, SendUnlocked));
            _chats.Add(Channel.Clan, new Channel(Channel.Clan, SendUnlocked));
            Marker = AFunc<bool>.Of(this[Channel.World].Marker, this[Channel.Local].Marker, this[Channel.Clan].Marker, 
                (w, l, c) => w || l || c);
        }

        public void UpdateLastMsgTs() {
            _lastMsgTimestamp.Set(Ticker.ServerClock.Get());
        }

        public void OnConnect() {
            foreach (var chat in _chats.Values) {
                chat.SetDirty();
            }
        }

        public Channel this[string name] {
            get {
                // An unknown name returns null instead of throwing.
                return _chats.ContainsKey(name) ? _chats[name] : null;
            }
        }

        /// <summary>
        /// The setter deactivates the previous channel before activating the new one, so at most
        /// one channel is active. Setting null deactivates all of them.
        /// </summary>
        public Channel ActiveChannel {
            set {
                if (_activeChannel != null) {
                    _activeChannel.SetActive(false);
                }
                _activeChannel = value;
                if (_activeChannel != null) {
                    _activeChannel.SetActive(true);
                }
            }
        }
    }
}
