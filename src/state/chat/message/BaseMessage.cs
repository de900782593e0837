/*
 * The common base of chat messages: an id and a server timestamp, a Parse that picks the subtype
 * from the JSON "type" field, and a timestamp formatter for the Draw implementations.
 */
using System;
using ui.scene;
using ui.x.iface;
using ui.x.support;
using utils.SimpleJSON;

namespace state.chat.message {
    public abstract class BaseMessage {
        private static readonly DateTime EpochUnix = new DateTime(1970, 1, 1, 0, 0, 0);
        
        public string Id;
        public int Timestamp;

        public BaseMessage() {
            Id = IdGen.NextId();
            Timestamp = Ticker.ServerClock.Get();
        }

        public BaseMessage(string id, int timestamp) {
            Id = id;
            Timestamp = timestamp;
        }

        public static BaseMessage Parse(JSONNode config, bool clanChat) {
            switch (config["type"].Value) {
                case "msg":
                    return PlainMessage.Parse(config, clanChat);
                case "system.alliance":
                    return new MemberNotifyMessage(config);
                default:
                    // Unknown types give null, and Channel.HandleInboxMessage then drops the
                    // message.
                    return null;
            }
        }

        public abstract IObj Draw();

        /// <summary>
        /// Compares whole OLE Automation day numbers in local time. The same day shows HH:mm:ss,
        /// the previous day shows the localized Yesterday text, and any other day shows dd.MM.yyyy.
        /// The int cast drops the fraction of the day.
        /// </summary>
        protected system.localization.L FormatTimestamp() {
            var now = (int) DateTime.Now.ToOADate();
            var date = EpochUnix.AddSeconds(Timestamp).ToLocalTime();
            var dateOa = (int) date.ToOADate();
            system.localization.L t;
            if (dateOa == now) {
                t = system.localization.L.Fixed(string.Format("{0:HH:mm:ss}", date));
            } else if (dateOa == now - 1) {
                t = system.localization.L.Wnd.Chat.Yesterday;
            } else {
                t = system.localization.L.Fixed(string.Format("{0:dd.MM.yyyy}", date));
            }
            return t;
        }
    }
}
