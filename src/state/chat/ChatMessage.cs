/*
 * An immutable chat message record, built in one of three ways. Local text typed by the player
 * gets a new id, the server clock time and Status 0. A server JSON node gives Status 2. A copy of
 * another message gets Status 1. Me compares the sender id string with the stored local user id.
 */
using system.storage;
using ui.scene;
using utils.SimpleJSON;

namespace state.chat {
    public class ChatMessage {
        public readonly string Id;
        public readonly int UserId;
        public readonly long Crest;
        public readonly bool Me;
        public readonly string Username;
        public readonly int Level;
        public readonly bool Crown;
        public readonly string Message;
        public readonly int Timestamp;
        public readonly int Status;

        public ChatMessage(string text) {
            Id = IdGen.NextId();
            Crest = -1;
            Me = true;
            Username = GameState.Name.Get();
            // Level is read from the game state entry with type id 6.
            Level = GameState.OfTypeId(6).NumValue.Get();
            Crown = false;
            Message = text;
            Timestamp = Ticker.ServerClock.Get();
            Status = 0;
        }

        public ChatMessage(JSONNode node) {
            Id = node["id"].Value;
            Crest = long.Parse(node["user"]["emblem"].Value);
            UserId = node["user"]["id"].AsInt;
            Me = node["user"]["id"].Value == LocalStorage.UserId;
            Username = node["user"]["name"].Value;
            Level = node["user"]["level"].AsInt;
            Crown = false;
            Message = node["msg"].Value;
            Timestamp = node["ts"].AsInt;
            Status = 2;
        }

        public ChatMessage(ChatMessage msg) {
            Id = msg.Id;
            Crest = msg.Crest;
            Me = msg.Me;
            Username = msg.Username;
            Level = msg.Level;
            Crown = msg.Crown;
            Message = msg.Message;
            Timestamp = msg.Timestamp;
            Status = 1;
        }
    }
}
