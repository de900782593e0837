/*
 * Shared fields for players' text messages, built either from server JSON or from local input.
 * Parse routes a JSON message to the outbox or the inbox subtype by comparing the sender id with
 * the stored local user id.
 */
using state.checker;
using system.storage;
using ui.layout.windows.clans;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.rpc;
using utils.SimpleJSON;

namespace state.chat.message {
    public abstract class PlainMessage : BaseMessage {
        protected readonly long Crest;
        protected readonly string Username;
        protected readonly bool Crown;
        protected string Message;
        protected int Status;

        protected PlainMessage(JSONNode config, bool clanChat) : base(config["id"].Value, config["ts"].AsInt) {
            Crest = long.Parse(config["user"]["emblem"].Value);
            Username = config["user"]["name"].Value;
            // The crown shows only in clan chat, and only for allianceRole 255.
            Crown = clanChat && config["user"]["allianceRole"].AsInt == 255;
            Message = config["msg"].Value;
            Status = 2;
        }
        
        protected PlainMessage(string body, bool clanChat) {
            // A local message copies the player's current clan crest, or -1 outside a clan. It
            // gets a crown only in clan chat when the player leads the clan.
            if (GameState.ClanState.InClan.Get()) {
                Crest = GameState.ClanState.Crest.Get();
                if (clanChat && GameState.ClanState.Leader.Get()) {
                    Crown = true;
                }
            } else {
                Crest = -1;
            }
            Username = GameState.Name.Get();
            Message = body;
            Status = 0; // wait
        }

        public static PlainMessage Parse(JSONNode config, bool clanChat) {
            var my = config["user"]["id"].Value == LocalStorage.UserId;
            // The cast gives both branches of the conditional the same type.
            return my ? new PlainOutboxMessage(config, clanChat) : (PlainMessage) new PlainInboxMessage(config, clanChat);
        }
    }
}
